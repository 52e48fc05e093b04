/*
 * Shares the game through Android share intents. shareGame sends text with the store link, and
 * shareImage sends a score image with text once write-external-storage permission is granted. If
 * the permission is missing, the image is kept in media_image and a request is made.
 * HandleActionPermissionsRequestCompleted then either finishes the share or asks ui to show an
 * error. The level, game type, score and progression setters only store values in their fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SA.Common.Util;
using SA.Common.Pattern;

public class Sharing : MonoBehaviour {

	public RenderTexture charDeath;
	/// <summary>
	/// Holds the image across the asynchronous permission request so the completion handler can
	/// share it.
	/// </summary>
	public Texture2D media_image;
	public int game_score;
	public GameObject ui;
	public string current_level = "1-1";
	public string current_gametype = "world";
	public string progression = "Completed";
	public string android_url = "https://play.google.com/store/apps/details?id=com.calmerogames.crashbots";
	public string ios_url = "https://play.google.com/store/apps/details?id=com.calmerogames.crashbots";

	public void setGameType(string type){
		current_gametype = type;
	}
	public void setLevel(string lvl){
		current_level = lvl;
	}
	public void setGameScore(int score){
		game_score = score;
	}
	public void setProgression(string type){
		progression = type;
	}

	public void shareGame() {
		AndroidSocialGate.StartShareIntent("Share Crashbots", "I'm playing #Crashbots! Can you beat my highscores? "+android_url,string.Empty);
	}

	public void shareImage(Texture2D image) {
		bool result = PermissionsManager.IsPermissionGranted(AN_Permission.WRITE_EXTERNAL_STORAGE);
		if (result) {
			AndroidSocialGate.StartShareIntent("Share Crashbots", "Checkout my score in #Crashbots. Can you do better? "+android_url,image,string.Empty);
		} else {
			media_image = image;
			PermissionsManager.ActionPermissionsRequestCompleted += HandleActionPermissionsRequestCompleted;
			Singleton<PermissionsManager>.Instance.RequestPermissions(new AN_Permission[] { AN_Permission.WRITE_EXTERNAL_STORAGE });
		}
	}	


	// Subscribed for Sharing's own request alone, so another script's request (Recording's) never
	// starts a share.
	private void HandleActionPermissionsRequestCompleted(AN_GrantPermissionsResult res) {
		// Detaches before anything else, so one request leads to at most one share attempt.
		PermissionsManager.ActionPermissionsRequestCompleted -= HandleActionPermissionsRequestCompleted;
		UnityEngine.Debug.Log("HandleActionPermissionsRequestCompleted -- -Completed");

		//iterating with all checked permissions
		int found = 0;
		foreach(KeyValuePair<AN_Permission, AN_PermissionState> entry in res.RequestedPermissionsState) {
			if(entry.Value.ToString () == "PERMISSION_GRANTED"){
				found++;
			}
			UnityEngine.Debug.Log("*******Permission info: " + entry.Value.ToString());
		}

		// One granted entry is enough; for example, the single storage request granted gives found
		// 1 and shares media_image, while zero granted sends showShareError to ui.
		if(found >= 1){
			AndroidSocialGate.StartShareIntent("Share Crashbots", "Checkout my score in #Crashbots. Can you do better? "+android_url,media_image,string.Empty);
		}else{
			//display message letting the user know its missing permissions
			ui.SendMessage("showShareError");

		}

	}
}
