/*
 * Bridges app lifecycle callbacks and gameplay calls to native services. When focus is lost it may
 * reconnect to Google Play and pause the game. When the app becomes active it clears the iOS badge
 * and sends refresh messages to the ui object. The public methods pass gameplay counts on as
 * GameAnalytics design events. allowPause, set by enablePause and disablePause, only gates the
 * pause on focus loss; the becoming-active path always sends pauseGame.
 */
using SA.Common.Pattern;
using UnityEngine;

public class NativeEvents : MonoBehaviour {

	public GameObject ui;
	public bool allowPause;

	void Start () {
		AndroidApp.Instance.OnActivityResult += OnActivityResult ;
	}

	void OnActivityResult(AndroidActivityResult result) {
		
	}

	void OnApplicationFocus(bool pauseStatus){
		
		// Unity passes false when the app loses focus, so this block runs on focus loss, not when
		// focus returns.
		if (!pauseStatus){
			if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED) {
				// GetInt returns 0 for a missing key, so a connect is tried unless the
				// sign-in-canceled flag was saved as exactly 1.
				if (PlayerPrefs.GetInt ("ss_signin_canceled") != 1) {				
					GooglePlayConnection.Instance.Connect ();
				}
			}
			if (allowPause) {
				ui.SendMessage ("pauseGame");
			}
		}
	}

	public void enablePause(){
		allowPause = true;
	}
	public void disablePause(){
		allowPause = false;
	}

	void OnApplicationDidBecomeActive() {
		IOSNativeUtility.SetApplicationBagesNumber(0);
		ui.SendMessage ("checkFreeGift");
		ui.SendMessage ("pauseGame");
		ui.SendMessage ("disableHitarea");
	}

	void OnApplicationWillResignActive() {
		ui.SendMessage ("disableHitarea");
	}

	// Level progression: sent when a level starts, is completed with its score, or is failed.
	public void startLevel(){
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Level Started");
	}

	public void completeLevel(int score){
		// The int score becomes the design event's numeric value.
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Level Completed", score);
	}

	public void failLevel(){
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Level Failed");
	}

	// Post-processing is switched off on the options' side (optionsManager.setPP) when performance
	// mode is turned off.
	public void togglePP(string state){
		if (state == "false") {
			ui.SendMessage ("setPP");
		}
	}

	public void trackEvent(string tracking_event){
		// The caller's string is used unchanged as the event id.
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent(tracking_event);
	}

	public void trackMissions(int nmb){
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Mission Completed",nmb);
	}

	public void trackCrates(int nmb){
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Crates Destroyed",nmb);
	}

	public void trackEnemies(int nmb){
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Enemies Destroyed",nmb);
	}

	public void trackTargets(int nmb){
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Targets Destroyed",nmb);
	}

	public void trackCoins(int nmb){
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Coins Collected",nmb);
	}

	public void trackAccuracy(int nmb){
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Accuracy",nmb);
	}

	public void trackDistance(int nmb){
		// The event id keeps the trailing colon and space exactly as written.
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Meters run: ",nmb);
	}
}
