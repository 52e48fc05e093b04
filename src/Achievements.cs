/*
 * Reports game progress to Game Center and Google Play and opens the Google Play achievements
 * screen. Start subscribes to the Google Play achievement load event and then requests a load; the
 * handler for that result removes its own subscription. submitAchievement sends the caller's id
 * unchanged to Game Center and a mapped name to Google Play. submitScore sends to whichever
 * leaderboard id setLeaderBoard last stored. Progress updates go to Game Center only.
 */
using System.Collections.Generic;
using UnityEngine;
using SA.Common.Models;
using SA.Common.Pattern;

public class Achievements : MonoBehaviour {

	
	static Dictionary<string, int> gp;
	private void Start() {

		// Subscribe before requesting the load so the handler is registered before any result can
		// arrive.
		GooglePlayManager.ActionAchievementsLoaded += OnAchievementsLoaded;
		Singleton<GooglePlayManager>.Instance.LoadAchievements();
	}

	/// <summary>
	/// Game Center receives the id as given at 100 percent, but only once it is initialized. Google
	/// Play receives the name chosen below, with no connection check here. For example
	/// "cb_ach_star" unlocks "GP_ACHIEVEMENT_ID_STAR".
	/// </summary>
	public void submitAchievement(string id){

		if(GameCenterManager.IsInitialized) {
			 GameCenterManager.SubmitAchievement(100, id, true);
			
		}

		string gpayID = string.Empty;

		// Each case maps one cb_ach_ id to its Google Play name, so a new achievement needs a case
		// here as well as its Game Center id.
		switch(id){

			case "cb_ach_tutorial":
				gpayID ="GP_ACHIEVEMENT_ID_TUTORIAL";
			break;

			case "cb_ach_scavenger":
				gpayID ="GP_ACHIEVEMENT_ID_SCAVENGER";
			break;

			case "cb_ach_star":
				gpayID ="GP_ACHIEVEMENT_ID_STAR";
			break;

			case "cb_ach_tutorial_stars":
				gpayID ="GP_ACHIEVEMENT_ID_TUTORIAL_STARS";
			break;

			case "cb_ach_hangar_stars":
				gpayID ="GP_ACHIEVEMENT_ID_HANGAR_STARS";
			break;

			case "cb_ach_forest_stars":
				gpayID ="GP_ACHIEVEMENT_ID_FOREST_STARS";
			break;

			case "cb_ach_hh_stars":
				gpayID ="GP_ACHIEVEMENT_ID_HH_STARS";
			break;

			case "cb_ach_hangar_boss":
				gpayID ="GP_ACHIEVEMENT_ID_HANGAR_BOSS";
			break;
			
			case "cb_ach_forest_boss":
				gpayID ="GP_ACHIEVEMENT_ID_FOREST_BOSS";
			break;

			case "cb_ach_hh_boss":
				gpayID ="GP_ACHIEVEMENT_ID_HH_BOSS";
			break;

			case "cb_ach_crates_tier_1":
				gpayID ="GP_ACHIEVEMENT_ID_CRATES_TIER_1";
			break;

			case "cb_ach_crates_tier_2":
				gpayID ="GP_ACHIEVEMENT_ID_CRATES_TIER_2";
			break;

			case "cb_ach_crates_tier_3":
				gpayID ="GP_ACHIEVEMENT_ID_CRATES_TIER_3";
			break;

			case "cb_ach_crates_tier_4":
				gpayID ="GP_ACHIEVEMENT_ID_CRATES_TIER_4";
			break;

			case "cb_ach_targets_tier_1":
				gpayID ="GP_ACHIEVEMENT_ID_TARGETS_TIER_1";
			break;

			case "cb_ach_targets_tier_2":
				gpayID ="GP_ACHIEVEMENT_ID_TARGETS_TIER_2";
			break;

			case "cb_ach_targets_tier_3":
				gpayID ="GP_ACHIEVEMENT_ID_TARGETS_TIER_3";
			break;

			case "cb_ach_targets_tier_4":
				gpayID ="GP_ACHIEVEMENT_ID_TARGETS_TIER_4";
			break;

			case "cb_ach_enemies_tier_1":
				gpayID ="GP_ACHIEVEMENT_ID_ENEMIES_TIER_1";
			break;

			case "cb_ach_enemies_tier_2":
				gpayID ="GP_ACHIEVEMENT_ID_ENEMIES_TIER_2";
			break;

			case "cb_ach_enemies_tier_3":
				gpayID ="GP_ACHIEVEMENT_ID_ENEMIES_TIER_3";
			break;

			case "cb_ach_enemies_tier_4":
				gpayID ="GP_ACHIEVEMENT_ID_ENEMIES_TIER_4";
			break;

			case "cb_ach_unlock_robot_1":
				gpayID ="GP_ACHIEVEMENT_ID_UNLOCK_ROBOT_1";
			break;
			
			case "cb_ach_unlock_robot_2":
				gpayID ="GP_ACHIEVEMENT_ID_UNLOCK_ROBOT_2";
			break;

			case "cb_ach_unlock_robot_3":
				gpayID ="GP_ACHIEVEMENT_ID_UNLOCK_ROBOT_3";
			break;

			case "cb_ach_unlock_robot_4":
				gpayID ="GP_ACHIEVEMENT_ID_UNLOCK_ROBOT_4";
			break;

			case "cb_ach_upgrade_part":
				gpayID ="GP_ACHIEVEMENT_ID_UPGRADE_PART";
			break;

			case "cb_ach_upgrade_robot":
				gpayID ="GP_ACHIEVEMENT_ID_UPGRADE_ROBOT";
			break;

			case "cb_ach_upgrade_all_robots":
				gpayID ="GP_ACHIEVEMENT_ID_UPGRADE_ALL_ROBOTS";
			break;

			case "cb_ach_missions_25":
				gpayID ="GP_ACHIEVEMENT_ID_MISSIONS_25";
			break;

			case "cb_ach_missions_50":
				gpayID ="GP_ACHIEVEMENT_ID_MISSIONS_50";
			break;

			case "cb_ach_missions_100":
				gpayID ="GP_ACHIEVEMENT_ID_MISSIONS_100";
			break;

			case "cb_ach_endless_tier_1":
				gpayID ="GP_ACHIEVEMENT_ID_ENDLESS_TIER_1";
			break;

			case "cb_ach_endless_tier_2":
				gpayID ="GP_ACHIEVEMENT_ID_ENDLESS_TIER_2";
			break;

			case "cb_ach_endless_tier_3":
				gpayID ="GP_ACHIEVEMENT_ID_ENDLESS_TIER_3";
			break;

			case "cb_ach_endless_tier_4":
				gpayID ="GP_ACHIEVEMENT_ID_ENDLESS_TIER_4";
			break;

			case "cb_ach_accuracy":
				gpayID ="GP_ACHIEVEMENT_ID_ACCURACY";
			break;

			case "cb_ach_energy":
				gpayID ="GP_ACHIEVEMENT_ID_ENERGY";
			break;
		}
		Singleton<GooglePlayManager>.Instance.UnlockAchievementById(gpayID);
	}

	/// <summary>
	/// Values of 100 or more are sent as exactly 100, with the same extra flag that
	/// submitAchievement uses, so 150 reports 100. Lower values pass through as they are. No Google
	/// Play call is made.
	/// </summary>
	public void submitAchievementProgress(string id, float percentage){

		if(percentage >= 100){
			GameCenterManager.SubmitAchievement(100, id, true);
			
		}else{
			GameCenterManager.SubmitAchievement(percentage, id);
		}
	}

	// The leaderboard of the world or mode being played (lb_tut, lb_hangar, ...); scores go to it.
	public string leaderboard = string.Empty;

	public void setLeaderBoard(string id){
		leaderboard = id;
	}

	/// <summary>
	/// Reads the leaderboard field, so setLeaderBoard must be called first for the score to land on
	/// the intended board. Game Center is skipped until it is initialized, while Google Play is
	/// always called.
	/// </summary>
	public void submitScore(int score){
		if(GameCenterManager.IsInitialized) {
			GameCenterManager.ReportScore(score, leaderboard);
		}
		Singleton<GooglePlayManager>.Instance.SubmitScore(leaderboard, score);
	}

	/// <summary>
	/// When not connected, this call only starts a connection and does not open the UI, so it has
	/// to be called again once connected.
	/// </summary>
	public void showAchievements(){

		if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {

			Singleton<GooglePlayManager>.Instance.ShowAchievementsUI();

		} else {

			Singleton<GooglePlayConnection>.Instance.Connect();

		}
	}

	private void OnAchievementsLoaded(Result result) {
	}

	private void HandleOnAchievementsReset(Result obj) {
	}

	private void HandleOnAchievementsProgress(GK_AchievementProgressResult result){
	     if(result.IsSucceeded) {
	          GK_AchievementTemplate achievement = result.Achievement;
	     }
	}

	/// <summary>
	/// Removes the subscription made in Start, so only the first load result after each Start
	/// reaches this handler.
	/// </summary>
	void OnAchievementsLoaded(GooglePlayResult result) {
        
        GooglePlayManager.ActionAchievementsLoaded -= OnAchievementsLoaded;
	}

	void OnAchievementUpdated(GP_AchievementResult result) {
	}
}
