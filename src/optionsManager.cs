/*
 * Keeps the player's settings in PlayerPrefs, mirrors each one in a public field and a checkbox
 * object, and applies it to the game. The settings are recording, controls, drag sensitivity,
 * music, sound effects and quality mode. Start reads the native resolution, restores every setting
 * through loadSettings, and picks a background and shadow distance from the screen aspect. It then
 * asks the gift, stats and purchase managers to run their checks. The public toggle and set
 * methods flip a setting, store it at once, report it through the messaging object, and update the
 * same UI objects that loadSettings restores. Checkbox indexes are 0 recording, 1 music, 2 sound
 * effects, 3 d-pad, 4 drag and 5 quality.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.PostProcessing;

public class optionsManager : MonoBehaviour
{
	public RectTransform arrow_controls;
	public GameObject[] android_btns;
	public navManager nm;
	public giftManager gm;
	public cbSystemManager cbs;
	public statsManager sm;
	public gameController gc;
	public Image bg_image;
	public Sprite[] bg_sprites;
	public GameObject[] checkbox_sprites;
	/// <summary>
	/// Start overwrites these with the current screen resolution, and the two-thirds low-quality
	/// resolution is derived from them.
	/// </summary>
	public int native_width = 1920;
	public int native_height = 1080;
	public bool allow_recording;
	public GameObject[] control_obj;
	public Slider slider;
	public bool adready = true;
	public float ads_cooldown = 60f;
	public GameObject[] replay_btns;
	public PostProcessingBehaviour pp;
	public PostProcessingProfile[] profiles;
	public bool sfx_enabled = true;
	public bool music_enabled = true;
	/// <summary>
	/// Holds either "drag" or "d-pad"; any stored value other than "drag" is treated as d-pad.
	/// </summary>
	public string controls = "d-pad";
	/// <summary>
	/// True means native resolution with ambient effects; false drops to two thirds of the native
	/// size.
	/// </summary>
	public bool performance_mode = true;

	// Use this for initialization
	private void Start ()
	{
		// Read before loadSettings, because the quality setting it restores sets the screen
		// resolution from these values.
		native_width = Screen.currentResolution.width;
		native_height = Screen.currentResolution.height;
		nm.showHome ();
		loadSettings ();
		// An aspect of 1.7 or wider covers 16:9 (about 1.78); a 4:3 screen (about 1.33) gets the
		// third background. The cbSystemManager flag picks the second sprite and a shadow distance
		// of 70 instead of 60.
		if (Camera.main.aspect >= 1.7f) {
			if (cbSystemManager.iphonex) {
				QualitySettings.shadowDistance = 70f;
				bg_image.sprite = bg_sprites [1];
			} else {
				QualitySettings.shadowDistance = 60f;
				bg_image.sprite = bg_sprites [0];
			}
		} else {
			QualitySettings.shadowDistance = 60f;
			bg_image.sprite = bg_sprites [2];
		}
		// Every Android button is hidden here, whatever the platform.
		for (int i = 0; i < android_btns.Length; i++) {
			android_btns [i].SetActive (false);
		}
		gm.checkFreeGift ();
		sm.checkUnlocks ();
		cbs.checkIAPs ();
		setPP ();
	}

	/// <summary>
	/// Any value other than "drag" selects the d-pad layout. Drag shows control objects 1 to 3, and
	/// d-pad shows objects 0 and 4. The choice is stored at once.
	/// </summary>
	public void setControlScheme (string ctrl)
	{
		if (ctrl == "drag") {
			checkbox_sprites [4].SetActive (true);
			checkbox_sprites [3].SetActive (false);
			control_obj [0].SetActive (false);
			control_obj [1].SetActive (true);
			control_obj [2].SetActive (true);
			control_obj [3].SetActive (true);
			control_obj [4].SetActive (false);
			gameController.ggc.mh.SendMessage ("trackEvent", "Settings : Controls : Drag");
		} else {
			checkbox_sprites [3].SetActive (true);
			checkbox_sprites [4].SetActive (false);
			control_obj [0].SetActive (true);
			control_obj [1].SetActive (false);
			control_obj [2].SetActive (false);
			control_obj [3].SetActive (false);
			control_obj [4].SetActive (true);
			// Switching to d-pad puts the character's strafe speed back at its maximum.
			gc.char_obj.strafeSpeed = gc.char_obj.maxStrafeSpeed;
			gameController.ggc.mh.SendMessage ("trackEvent", "Settings : Controls : D-Pad");
		}
		controls = ctrl;
		PlayerPrefs.SetString ("rr_setting_controls", ctrl);
	}

	/// <summary>
	/// Takes the slider's value straight onto the character and stores it, so loadSettings restores
	/// it on the next start.
	/// </summary>
	public void saveDragSensitivity ()
	{
		gc.char_obj.moveSensitivity = slider.value;
		PlayerPrefs.SetFloat ("rr_setting_controls_drag_sensitivity", slider.value);
	}

	/// <summary>
	/// Each string setting is read twice: an empty result means the key was never stored, and the
	/// default applies (recording off, d-pad, music and sound on, high quality on). Only the exact
	/// text "true" turns a stored setting on.
	/// </summary>
	public void loadSettings ()
	{
		if (PlayerPrefs.GetString ("rr_setting_recording") != string.Empty) {
			if (PlayerPrefs.GetString ("rr_setting_recording") == "true") {
				allow_recording = true;
				checkbox_sprites [0].SetActive (true);
			} else {
				allow_recording = false;
				checkbox_sprites [0].SetActive (false);
			}
		} else {
			allow_recording = false;
			checkbox_sprites [0].SetActive (false);
		}
		// GetFloat returns 0 for a missing key, so an unset or non-positive sensitivity falls back
		// to 1.
		float val = PlayerPrefs.GetFloat ("rr_setting_controls_drag_sensitivity");
		if (val <= 0) {
			gc.char_obj.moveSensitivity = 1f;
			slider.value = 1f;
		} else {
			gc.char_obj.moveSensitivity = val;
			slider.value = val;
		}
		if (PlayerPrefs.GetString ("rr_setting_controls") != string.Empty) {
			if (PlayerPrefs.GetString ("rr_setting_controls") == "drag") {
				checkbox_sprites [3].SetActive (false);
				checkbox_sprites [4].SetActive (true);
				control_obj [0].SetActive (false);
				control_obj [1].SetActive (true);
				control_obj [2].SetActive (true);
				control_obj [3].SetActive (true);
				control_obj [4].SetActive (false);
				controls = "drag";
			} else {
				checkbox_sprites [3].SetActive (true);
				checkbox_sprites [4].SetActive (false);
				control_obj [0].SetActive (true);
				control_obj [1].SetActive (false);
				control_obj [2].SetActive (false);
				control_obj [3].SetActive (false);
				control_obj [4].SetActive (true);
				controls = "d-pad";
				gc.char_obj.strafeSpeed = gc.char_obj.maxStrafeSpeed;
			}
		} else {
			checkbox_sprites [3].SetActive (true);
			checkbox_sprites [4].SetActive (false);
			control_obj [0].SetActive (true);
			control_obj [1].SetActive (false);
			control_obj [2].SetActive (false);
			control_obj [3].SetActive (false);
			control_obj [4].SetActive (true);
			controls = "d-pad";
			gc.char_obj.strafeSpeed = gc.char_obj.maxStrafeSpeed;
		}
		if (PlayerPrefs.GetString ("rr_setting_music") != string.Empty) {
			if (PlayerPrefs.GetString ("rr_setting_music") == "true") {
				music_enabled = true;
				checkbox_sprites [1].SetActive (true);
				// playMusic is a coroutine, so it has to be started rather than called.
				StartCoroutine (gc.sc.playMusic ());
			} else {
				music_enabled = false;
				checkbox_sprites [1].SetActive (false);
				gc.sc.stopMusic ();
			}
		} else {
			music_enabled = true;
			checkbox_sprites [1].SetActive (true);
			StartCoroutine (gc.sc.playMusic ());
		}
		if (PlayerPrefs.GetString ("rr_setting_sfx") != string.Empty) {
			if (PlayerPrefs.GetString ("rr_setting_sfx") == "true") {
				sfx_enabled = true;
				checkbox_sprites [2].SetActive (true);
			} else {
				sfx_enabled = false;
				checkbox_sprites [2].SetActive (false);
			}
		} else {
			sfx_enabled = true;
			checkbox_sprites [2].SetActive (true);
		}
		if (PlayerPrefs.GetString ("rr_setting_performance") != string.Empty) {
			if (PlayerPrefs.GetString ("rr_setting_performance") == "true") {
				performance_mode = true;
				checkbox_sprites [5].SetActive (true);
				if (gc.gameType == "world") {
					levelContainer.wlc.enableAmbient ();
				} else {
					endlessController.elc.enableAmbient ();
				}
				// High quality restores the native resolution at once.
				Screen.SetResolution (native_width, native_height, true);
			} else {
				performance_mode = false;
				checkbox_sprites [5].SetActive (false);
				gc.mh.SendMessage ("togglePP", "false");
				if (gc.gameType == "world") {
					levelContainer.wlc.disableAmbient ();
				} else {
					endlessController.elc.disableAmbient ();
				}
				// When quality is low, the reduced resolution is applied half a second later
				// through checkResolution, while togglePerformance applies it without delay.
				StartCoroutine (checkResolution ());
			}
		} else {
			performance_mode = true;
			checkbox_sprites [5].SetActive (true);
			Screen.SetResolution (native_width, native_height, true);
			if (gc.gameType == "world") {
				levelContainer.wlc.enableAmbient ();
			} else {
				endlessController.elc.enableAmbient ();
			}
		}

	}

	/// <summary>
	/// Waits 0.5 s, then sets two thirds of the native size; 1920×1080 gives 1280×720 once the int
	/// cast drops the fractions.
	/// </summary>
	public IEnumerator checkResolution ()
	{
		yield return new WaitForSeconds (0.5f);
		Screen.SetResolution ((int)(native_width * 0.6667f), (int)(native_height * 0.6667f), true);
	}

	/// <summary>
	/// The only place in this class that sets recording on and stores it.
	/// </summary>
	public void enableAndroidRecording ()
	{
		PlayerPrefs.SetString ("rr_setting_recording", "true");
		allow_recording = true;
		checkbox_sprites [0].SetActive (true);
		gameController.ggc.mh.SendMessage ("trackEvent", "Settings : Recording : Enabled");
	}

	public void showShareError ()
	{
		gc.pg.showMessagePopup ("SHARING FAILED!", "YOU CAN ONLY SHARE YOUR SCORE IF YOU ENABLE\nTHE STORAGE PERMISSIONS IN THE APP SETTINGS.");
	}

	/// <summary>
	/// Does the same as turning recording off in toggleRecording, and also tells the player that
	/// permission was not granted.
	/// </summary>
	public void disableAndroidRecording ()
	{
		PlayerPrefs.SetString ("rr_setting_recording", "false");
		allow_recording = false;
		checkbox_sprites [0].SetActive (false);
		gameController.ggc.mh.SendMessage ("trackEvent", "Settings : Recording : Disabled");
		gc.pg.showMessagePopup ("RECORDING COULD NOT BE ENABLED.", "YOU HAVE NOT GRANTED THE APP THE CORRECT PERMISSIONS.");
	}

	/// <summary>
	/// Turning recording on only sends askPermission to the messaging object; the flag stays off
	/// until enableAndroidRecording runs. Turning it off takes effect at once.
	/// </summary>
	public void toggleRecording ()
	{
		if (!allow_recording) {
			gc.mh.SendMessage ("askPermission");
		} else {
			PlayerPrefs.SetString ("rr_setting_recording", "false");
			allow_recording = false;
			checkbox_sprites [0].SetActive (false);
			gameController.ggc.mh.SendMessage ("trackEvent", "Settings : Recording : Disabled");
		}
	}

	public void showRecordingDisabled ()
	{
		gc.pg.showMessagePopup ("RECORDING IS CURRENTLY DISABLED.", "YOU CAN RECORD YOUR GAMEPLAY BY ENABLING THE RECORDING OPTION IN THE SETTINGS!");
	}

	/// <summary>
	/// The message must hold a title and a body joined by an underscore: "SAVED_ALL DONE" shows the
	/// title "SAVED" and the body "ALL DONE". Any text after a second underscore is dropped.
	/// </summary>
	public void showMessage (string message)
	{
		string[] split_string = message.Split ("_" [0]);
		gc.pg.showMessagePopup (split_string [0], split_string [1]);
	}

	/// <summary>
	/// Flips the music flag, stores "true" or "false", and stops the music or starts it again to
	/// match.
	/// </summary>
	public void toggleMusic ()
	{
		if (music_enabled) {
			PlayerPrefs.SetString ("rr_setting_music", "false");
			music_enabled = false;
			checkbox_sprites [1].SetActive (false);
			gc.sc.stopMusic ();
			gameController.ggc.mh.SendMessage ("trackEvent", "Settings : Music : Stop");
		} else {
			PlayerPrefs.SetString ("rr_setting_music", "true");
			music_enabled = true;
			checkbox_sprites [1].SetActive (true);
			StartCoroutine (gc.sc.playMusic ());
			gameController.ggc.mh.SendMessage ("trackEvent", "Settings : Music : Play");
		}
	}

	/// <summary>
	/// Only the flag, the stored value and the checkbox change here; this method stops no sound
	/// itself.
	/// </summary>
	public void toggleAudio ()
	{
		if (sfx_enabled) {
			PlayerPrefs.SetString ("rr_setting_sfx", "false");
			sfx_enabled = false;
			checkbox_sprites [2].SetActive (false);
			gameController.ggc.mh.SendMessage ("trackEvent", "Settings : SFX : Stop");
		} else {
			PlayerPrefs.SetString ("rr_setting_sfx", "true");
			sfx_enabled = true;
			checkbox_sprites [2].SetActive (true);
			gameController.ggc.mh.SendMessage ("trackEvent", "Settings : SFX : Play");
		}
	}

	/// <summary>
	/// Follows the quality branch of loadSettings, except that lowering quality changes the
	/// resolution immediately.
	/// </summary>
	public void togglePerformance ()
	{
		if (!performance_mode) {
			PlayerPrefs.SetString ("rr_setting_performance", "true");
			performance_mode = true;
			checkbox_sprites [5].SetActive (true);
			Screen.SetResolution (native_width, native_height, true);
			gameController.ggc.mh.SendMessage ("trackEvent", "Settings : High Quality : Enabled");
			if (gc.gameType == "world") {
				levelContainer.wlc.enableAmbient ();
			} else {
				endlessController.elc.enableAmbient ();
			}
		} else {
			PlayerPrefs.SetString ("rr_setting_performance", "false");
			performance_mode = false;
			checkbox_sprites [5].SetActive (false);
			gameController.ggc.mh.SendMessage ("trackEvent", "Settings : High Quality : Disabled");
			// Lowering quality also asks the messaging object to turn post-processing off.
			gc.mh.SendMessage ("togglePP", "false");
			if (gc.gameType == "world") {
				levelContainer.wlc.disableAmbient ();
			} else {
				endlessController.elc.disableAmbient ();
			}
			Screen.SetResolution ((int)(native_width * 0.6667f), (int)(native_height * 0.6667f), true);
		}
	}

	public void setAdsCooldown (float time)
	{
		ads_cooldown = time;
	}

	/// <summary>
	/// Clears the post-processing profile and disables the behaviour, whatever the quality setting;
	/// Start calls it last.
	/// </summary>
	public void setPP ()
	{
		pp.profile = null;
		pp.enabled = false;
	}
}
