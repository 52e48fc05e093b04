/*
 * Drives a Unity menu flow: screens in uiScreens are swapped by playing Animator "hide"/"show"
 * clips and then toggling SetActive after short waits, a shared header is retitled per screen, and
 * gamepad focus is kept on a sensible button. The currentMenu string is the central state. Entry
 * methods set it, goBack branches on it, and setButtonState reads it after a delay to pick the
 * focused button. current_ui names the screen that goToMenu will hide next, currentWorld indexes
 * the per-world arrays, and active_popup makes goBack close a popup before it navigates. Game
 * start, pause and game-over are handed to gc, pg and go.pm.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class navManager : MonoBehaviour {

	/// <summary>
	/// Controller focus targets picked by fixed index. Mobile home uses 14, 15, 17 and 18, and
	/// desktop home uses 0 to 5. The others are 10 for upgrade, 11 for game over, 12 for failed, 13
	/// for pause, 16 for the shop popup, 19 for options, 20 for notification and 21 for shop, so at
	/// least 22 entries are needed.
	/// </summary>
	public GameObject[] btns;
	/// <summary>
	/// Screens are addressed by index: 1 world select, 2 level select, 3 workshop, 4 game over, 5
	/// endless select, 6 failed, 8 options. Any screen passed to goToMenu needs an Animator.
	/// </summary>
	public GameObject[] uiScreens;


	/// <summary>
	/// Screen that goToMenu hides next. goToMenu reads it before its first wait and overwrites it
	/// with the target only after that wait.
	/// </summary>
	public int current_ui;

	/// <summary>
	/// Index shared by ll.levelContainers, ll.worldContainers, wm_mode_btns, em_mode_btns and
	/// world_level_containers.
	/// </summary>
	public int currentWorld;

	/// <summary>
	/// Compared against exact string literals everywhere in this class, so a value that no branch
	/// spells identically falls through every check.
	/// </summary>
	public string currentMenu = string.Empty;
	/// <summary>
	/// Written only by showHome. setButtonState reads it to put focus back on the home button of
	/// the menu that was just left.
	/// </summary>
	public string lastMenu = string.Empty;

	/// <summary>
	/// Switched on while transitions and popups animate, and switched off again after the matching
	/// delay.
	/// </summary>
	public GameObject hitarea;

	public goManager go;
	public giftManager gm;
	public gameController gc;
	public levelLoader ll;
	public loadManager lm;
	public progressController pg;
	public statsManager sm;
	public Animator gameUI;
	public GameObject fadeUI;

	public bool lastLevel;

	/// <summary>
	/// A non-empty value makes goBack call hidePopup instead of navigating. hidePopup resets it to
	/// empty, except in the shop-over-upgrade case.
	/// </summary>
	public string active_popup = string.Empty;

	public GameObject[] wm_mode_btns;
	public GameObject[] em_mode_btns;
	public GameObject[] workshop_btns;
	/// <summary>
	/// Index into workshop_btns that setButtonState focuses for "robot_workshop". showRobotSelect
	/// resets it to 0.
	/// </summary>
	public int workshop_btn_id;
	/// <summary>
	/// Holds one saved selection only. A second setPopupButtonState call before the restore
	/// replaces it.
	/// </summary>
	public GameObject prev_btn;
	public GameObject[] popup_btns;

	public GameObject[] home_containers;

	public GameObject CharacterContainer;
	public GameObject CharacterPreviewContainer;

	public Sprite[] icon_sprites;
	public GameObject header;
	public GameObject[] header_icons;
	public Text header_title; 

	public Text header_subtitle;
	public Text global_stars;
	public Text global_coins;
	public Text world_stars;
	public Text world_stars_sub;

	public GameObject crate_scene;
	public GameObject crate_obj;
	public RenderTexture crateTexture;

	public bool shop_open;

	public ScrollRect level_scroller;
	public RectTransform[] world_level_containers;

	public GameObject bossUI;
	public GameObject[] ui_btns;

	public GameObject stats_info;
	public GameObject missions_info;

	public GameObject home_popup;
	public GameObject menuAnim;

	public GameObject coins_double_btns;
	public GameObject share_btn;
	public GameObject missions_block;

	/// <summary>
	/// Set to true while a game-over panel animates in, and cleared after the final half-second
	/// wait.
	/// </summary>
	public bool controls_blocked;

	public GameObject go_info;

	public rechargeManager rm;

	/// <summary>
	/// Shows home_containers[0] on mobile and [1] otherwise. With a controller it focuses btns[14]
	/// on mobile or btns[0] on desktop. hideGameObjects(0) then hides the character and level
	/// objects after a zero-length realtime wait.
	/// </summary>
	public void Start(){
		if (cbSystemManager.platform == "mobile") {
			home_containers [0].SetActive (true);
			home_containers [1].SetActive (false);

			if (cbSystemManager.controller_attached == true) {
				EventSystem.current.SetSelectedGameObject (btns [14]);
			}
		} else {
			home_containers [1].SetActive (true);
			home_containers [0].SetActive (false);

			if (cbSystemManager.controller_attached == true) {
				EventSystem.current.SetSelectedGameObject (btns [0]);
			}
		}

		StartCoroutine (hideGameObjects (0f));
	}


	/// <summary>
	/// Without a controller this ends at once. Otherwise selection is cleared and a realtime 0.2 s
	/// passes before the target is chosen, so it still works when timeScale is 0. The checks are
	/// separate ifs, and branches that wait again re-read currentMenu afterwards.
	/// </summary>
	public IEnumerator setButtonState(){
		if (cbSystemManager.controller_attached == false) {
			yield break;
		}

		EventSystem.current.SetSelectedGameObject (null);
		yield return new WaitForSecondsRealtime (0.2f);

		// lastMenu picks the home button to restore. For example, leaving "options" on desktop
		// focuses btns[5], and on mobile it focuses btns[17].
		if (currentMenu == "home") {
			if(lastMenu == "world_select"){
				if (cbSystemManager.platform == "mobile") {
					EventSystem.current.SetSelectedGameObject (btns [14]);
				}else{
					EventSystem.current.SetSelectedGameObject (btns[0]);
				}
			}

			if (lastMenu == "endless_world_select") {
				if (cbSystemManager.platform == "mobile") {
					EventSystem.current.SetSelectedGameObject (btns [15]);
				}else{
					EventSystem.current.SetSelectedGameObject (btns[1]);
				}
			}

			if (lastMenu == "speedrun_world_select") {
				EventSystem.current.SetSelectedGameObject (btns [2]);
			}

		 if (lastMenu == "bossrush_select") {
				EventSystem.current.SetSelectedGameObject (btns [3]);
			}

			if (lastMenu == "robot_workshop") {
				if (cbSystemManager.platform == "mobile") {
					EventSystem.current.SetSelectedGameObject (btns [18]);
				} else {
					EventSystem.current.SetSelectedGameObject (btns [4]);
				}
			}

			if (lastMenu == "options") {
				if (cbSystemManager.platform == "mobile") {
					EventSystem.current.SetSelectedGameObject (btns[17]);
				}else{
					EventSystem.current.SetSelectedGameObject (btns[5]);
				}
			}

			if(lastMenu == "shop"){
				if (cbSystemManager.platform == "mobile") {
					EventSystem.current.SetSelectedGameObject (btns[18]);
				}else{
					EventSystem.current.SetSelectedGameObject (btns[5]);
				}
			}


		}

		if (currentMenu == "world_select") {
			EventSystem.current.SetSelectedGameObject (wm_mode_btns [currentWorld]);
		}

		if (currentMenu == "level_select") {
			selectLevel ();
		}

		if (currentMenu == "endless_world_select") {
			EventSystem.current.SetSelectedGameObject (em_mode_btns [currentWorld]);
		}

		// Clears selection again and waits 0.025 s before focusing, so the workshop button is
		// selected anew.
		if (currentMenu == "robot_workshop") {
			EventSystem.current.SetSelectedGameObject (null);
			yield return new WaitForSeconds (0.025f);
			EventSystem.current.SetSelectedGameObject (workshop_btns [workshop_btn_id]);
		}

		if (currentMenu == "robot_upgrade") {
			EventSystem.current.SetSelectedGameObject (btns [10]);
		}

		// These WaitForSeconds calls use scaled time, unlike the realtime waits in the pause,
		// options, notification and shop branches.
		if (currentMenu == "game_over") {
			EventSystem.current.SetSelectedGameObject(null);
			yield return new WaitForSeconds (0.1f);
			EventSystem.current.SetSelectedGameObject (btns [11]);
		}

		if (currentMenu == "game_over_failed") {
			EventSystem.current.SetSelectedGameObject(null);
			yield return new WaitForSeconds (0.05f);
			EventSystem.current.SetSelectedGameObject (btns [12]);
		}

		// Realtime wait, because the pause screen is shown while the game is paused.
		if (currentMenu == "pause") {
			EventSystem.current.SetSelectedGameObject(null);
			yield return new WaitForSecondsRealtime (0.1f);
			EventSystem.current.SetSelectedGameObject (btns [13]);
		}

		if (currentMenu == "options") {
			EventSystem.current.SetSelectedGameObject (null);
			yield return new WaitForSecondsRealtime (0.1f);
			EventSystem.current.SetSelectedGameObject (btns [19]);
		}

		if (currentMenu == "notfication_popup") {
			EventSystem.current.SetSelectedGameObject (null);
			yield return new WaitForSecondsRealtime (0.1f);
			EventSystem.current.SetSelectedGameObject (btns [20]);
		}

		if (currentMenu == "shop") {
			EventSystem.current.SetSelectedGameObject (null);
			yield return new WaitForSecondsRealtime (0.1f);
			EventSystem.current.SetSelectedGameObject (btns [21]);
		}
	}

	/// <summary>
	/// Saves the currently selected object into prev_btn before clearing it. After 0.2 s realtime
	/// it focuses popup_btns[bid], and setPreviousPopupButtonState restores the saved object later.
	/// </summary>
	public IEnumerator setPopupButtonState(int bid){
		if (cbSystemManager.controller_attached == true) {
			prev_btn = EventSystem.current.currentSelectedGameObject;
			EventSystem.current.SetSelectedGameObject (null);
			yield return new WaitForSecondsRealtime (0.2f);
			EventSystem.current.SetSelectedGameObject (popup_btns [bid]);
		}
	}

	public IEnumerator setPreviousPopupButtonState(){
		if (cbSystemManager.controller_attached == true) {
			yield return new WaitForSecondsRealtime (0.1f);
			EventSystem.current.SetSelectedGameObject (prev_btn);
		}
	}

	/// <summary>
	/// The hide clip is chosen from currentMenu at the moment the coroutine starts. Callers usually
	/// assign the new menu first and so get "hide". hideGameOver_select starts this while
	/// currentMenu may still be "pause", which gives "hidePause".
	/// </summary>
	public IEnumerator goToMenu (int menu_nmb) {
		if (currentMenu != "pause") {
			uiScreens[current_ui].GetComponent<Animator> ().Play ("hide", -1, 0f);
		} else {
			uiScreens[current_ui].GetComponent<Animator> ().Play ("hidePause", -1, 0f);
		}

		// Deactivates the old screen after the same 0.2 s, so old and new overlap only briefly.
		StartCoroutine (hideMenu (current_ui));

		yield return new WaitForSeconds (0.2f);
		
		uiScreens[menu_nmb].SetActive(true);

		StartCoroutine(setButtonState());

		// Level select gets an immediate focus on the world's first level button. The
		// setButtonState started above replaces it after its own delay through selectLevel.
		if (menu_nmb == 2 && cbSystemManager.controller_attached == true) {
			EventSystem.current.SetSelectedGameObject (ll.levelContainers[currentWorld].GetComponent<scrollMover>().btns[0]);
		}
		uiScreens[menu_nmb].GetComponent<Animator> ().Play ("show", -1, 0f);
		// Assigned after the wait. Callers that set current_ui right after StartCoroutine do not
		// affect which screen was hidden, because that index was already read before the yield.
		current_ui = menu_nmb;
	}

	/// <summary>
	/// Hides the current screen and the header together. current_ui is left unchanged.
	/// </summary>
	public  IEnumerator hideCurrentMenu() {
		uiScreens[current_ui].GetComponent<Animator> ().Play ("hide", -1, 0f);
		header.GetComponent<Animator> ().Play ("hide", -1, 0f);
		yield return new WaitForSeconds (0.2f);
		header.SetActive (false);
		uiScreens[current_ui].SetActive (false);
	}

	public IEnumerator hideMenu (int nmb) {
		yield return new WaitForSeconds (0.2f);
		uiScreens[nmb].SetActive (false);
	}

	/// <summary>
	/// nmb selects a header layout. 0 hides it. 1 is the world-mode entrance. 2 switches back to
	/// world mode from a level list. 3 switches to a world's level list. 4 shows the level list
	/// with no switch clip. 5 is the workshop, 6 endless and 7 settings. Any other value does
	/// nothing.
	/// </summary>
	public IEnumerator showHeader(int nmb){
		if (nmb == 0) {
			
			header.GetComponent<Animator> ().Play ("hide", -1, 0f);
			yield return new WaitForSeconds (0.2f);
			header.SetActive (false);
			
		}


		if (nmb == 1 || nmb == 2) {

			if (nmb == 1) {
				for (int i = 0; i < header_icons.Length; i++) {
					header_icons [i].SetActive (false);
				}
				yield return new WaitForSeconds (0.2f);
				header.SetActive (true);
				header_icons [0].SetActive (true);
				header.GetComponent<Animator> ().Play ("show", -1, 0f);
			} else {
				header.SetActive (true);
				sm.getProgress ();
				// Plays "switch" while the header is already visible, then writes the world-mode
				// texts after the wait so the text change lands mid-animation.
				header.GetComponent<Animator> ().Play ("switch", -1, 0f);
				yield return new WaitForSeconds (0.2f);

			}


			header_icons [1].SetActive (false);
			header_title.text = "WORLD MODE";
			header_subtitle.text = "CHOOSE A WORLD.";
			sm.getProgress ();
			global_stars.text = string.Empty + sm.total_stars;
			header_icons [0].SetActive (true);
		}

		if (nmb == 3) {
			header.GetComponent<Animator> ().Play ("switch", -1, 0f);
			yield return new WaitForSeconds (0.2f);
			// world_nmb is zero-based, so world_nmb 0 with title "X" prints "1. X".
			header_title.text = (ll.worldContainers [currentWorld].world_nmb + 1) + ". " + ll.worldContainers [currentWorld].world_title;
			sm.getProgress ();
			header_subtitle.text = "SELECT A LEVEL.";
			// Float ratio times 100, printed with default float formatting. For example, 5 of 25
			// levels gives "20% COMPLETED", and 1 of 3 prints with decimals. An empty levels array
			// divides by zero and prints NaN or Infinity.
			world_stars_sub.text = ((float)ll.worldContainers [currentWorld].levels_completed / (float)ll.worldContainers [currentWorld].levels.Length) * 100f + "% COMPLETED";

			for (int i = 0; i < header_icons.Length; i++) {
				header_icons [i].SetActive (false);
			}

			header_icons [1].SetActive (true);
		}

		// Used after a game over, where the header was deactivated. It is reactivated with "show"
		// instead of "switch", and world_stars is refreshed here because showWorldLevels did not
		// run.
		if (nmb == 4 ) {
		
			header.SetActive (true);
			header.GetComponent<Animator> ().Play ("show", -1, 0f);
			header_title.text = (ll.worldContainers [currentWorld].world_nmb + 1) + ". " + ll.worldContainers [currentWorld].world_title;
			sm.getProgress ();
			header_subtitle.text = "SELECT A LEVEL.";
			world_stars_sub.text = ((float)ll.worldContainers [currentWorld].levels_completed / (float)ll.worldContainers [currentWorld].levels.Length) * 100f + "% COMPLETED";
			// Star counter reads "collected / maximum", for example 12 / 75.
			int m_st = ll.worldContainers [currentWorld].max_stars;
			int c_st = ll.worldContainers [currentWorld].world_stars;
			world_stars.text = c_st + " / " + m_st;

			for (int i = 0; i < header_icons.Length; i++) {
				header_icons [i].SetActive (false);
			}

			header_icons [1].SetActive (true);
		}

		if (nmb == 5) {
			yield return new WaitForSeconds (0.2f);
			header.SetActive (true);
			header.GetComponent<Animator> ().Play ("show", -1, 0f);
			sm.getProgress ();
			header_title.text = "ROBOT WORKSHOP";
			header_subtitle.text = "SELECT AND UPGRADE YOUR ROBOTS.";
			for (int i = 0; i < header_icons.Length; i++) {
				header_icons [i].SetActive (false);
			}

			header_icons [2].SetActive (true);
		}

		if (nmb == 6) {

			for (int i = 0; i < header_icons.Length; i++) {
				header_icons [i].SetActive (false);
			}

			yield return new WaitForSeconds (0.2f);
			header.SetActive (true);
			header_icons [0].SetActive (true);
			header.GetComponent<Animator> ().Play ("show", -1, 0f);
			sm.getProgress ();
			header_title.text = "ENDLESS MODE";
			header_subtitle.text = "CHOOSE A WORLD.";
			global_stars.text = string.Empty + sm.total_stars;
			header_icons [0].SetActive (true);
		}

		if (nmb == 7) {
			for (int i = 0; i < header_icons.Length; i++) {
				header_icons [i].SetActive (false);
			}

			yield return new WaitForSeconds (0.2f);
			header.SetActive (true);
			header.GetComponent<Animator> ().Play ("show", -1, 0f);
			header_title.text = "SETTINGS";
			header_subtitle.text = "CONFIGURE THE GAME.";

		
		}
	
	}


	/// <summary>
	/// "loading" ignores the back action, and an open popup is closed first. During "game" the
	/// action pauses instead. nmb defaults to screen 0, the home screen, and proceed is cleared
	/// only by the upgrade branch.
	/// </summary>
	public void goBack () {
		if (currentMenu == "loading") {
			return;
		}


		if (active_popup != string.Empty) {
			hidePopup ();
			return;
		}




		int nmb = 0;

		bool proceed = true;

		if (currentMenu != "game") {
			if (currentMenu == "world_select" 
				|| currentMenu == "endless_world_select"
				|| currentMenu == "options") {
				
				CharacterPreviewContainer.SetActive (true);
				nmb = 0;
			}  

			
			// Pretends screen 2 is current so goToMenu hides it and moves to screen 1. currentMenu
			// is switched to "world_select" before goToMenu starts, so the "hide" clip is used and
			// focus returns to the world's button.
			if (currentMenu == "level_select") {
				current_ui = 2;
				nmb = 1;
				StartCoroutine (showHeader (2));
				currentMenu = "world_select";
			}

			if (currentMenu == "robot_workshop") {
				nmb = 0;
				pg.selectRobot ();
			}

			// Upgrade and select share uiScreens[3], so going back only plays the switch clip.
			// proceed = false stops the home navigation below.
			if (currentMenu == "robot_upgrade") {
				pg.showRobotSelect_so ();
				currentMenu = "robot_workshop";
				uiScreens [3].GetComponent<Animator> ().Play ("switch_select", -1, 0f);
				StartCoroutine (setButtonState ());
				proceed = false;
			}

			if (currentMenu == "missions" || currentMenu == "statistics") {
				hideHomePopup ();
				return;
			}

			// Closes the home popup, then falls through with nmb 0, so it also returns home.
			if (currentMenu == "popup") {
				hideHomePopup ();
			}

			if (currentMenu == "game_over" || currentMenu == "game_over_failed") {
				hideGameOver_select ();
				return;
			}


			if (currentMenu == "pause") {
				go.pm.resumeGame ();
				return;
			}
			// showHome updates the state, and goToMenu(0) does the visual switch. It is skipped
			// when current_ui is already 0, so pressing back on home only reruns showHome.
			if (nmb == 0 && proceed == true) {
				showHome ();
				StartCoroutine (showHeader (0));
			}

			if (nmb != current_ui &&  proceed == true) {
				StartCoroutine (goToMenu (nmb));
			}
		} else {
			go.pm.pauseGame ();
		}


	}

	/// <summary>
	/// lastMenu must capture the menu being left before currentMenu becomes "home", because
	/// setButtonState uses it to restore focus.
	/// </summary>
	public void showHome(){
		CharacterPreviewContainer.SetActive (true);
		sm.checkLoadedStats ();
		lastMenu = currentMenu;
		currentMenu = "home";
		StartCoroutine(gc.changeLights("hangar", 0.1f));
		CharacterPreviewContainer.SetActive (true);
	}

	/// <summary>
	/// currentMenu is set before goToMenu so the hide clip and the delayed focus both see
	/// "world_select". setButtonState runs here and again from goToMenu, and both resolve to the
	/// same button.
	/// </summary>
	public void showWorldMode() {
		CharacterPreviewContainer.SetActive (false);
		currentMenu = "world_select";
		StartCoroutine (goToMenu (1));
		StartCoroutine (showHeader (1));
		StartCoroutine (setButtonState ());
		current_ui = 1;

		for (int i = 0; i < ll.worldContainers.Length; i++) {
			ll.worldContainers [i].loadLevelInfo ();
		}
	}

	/// <summary>
	/// id becomes currentWorld. Only that world's level container stays active, and the scroller is
	/// pointed at its content rect before the header and star counter are updated.
	/// </summary>
	public void showWorldLevels (int id) {
		
		currentMenu = "level_select";
		StartCoroutine (goToMenu (2));
		current_ui = 2;
		currentWorld = id;
		StartCoroutine (setButtonState ());
		for (int i = 0; i < ll.levelContainers.Length; i++) {
			ll.levelContainers [i].SetActive (false);
		}

		ll.levelContainers [currentWorld].SetActive (true);
		ll.worldContainers [currentWorld].loadLevelInfo ();
		level_scroller.content = world_level_containers [currentWorld];
		int m_st = ll.worldContainers [currentWorld].max_stars;
		int c_st = ll.worldContainers [currentWorld].world_stars;
		world_stars.text =  c_st + " / " + m_st;
		StartCoroutine (showHeader (3));

	}

	/// <summary>
	/// Restores the saved scroll position for the current world. The key is the prefix plus the
	/// world index, for example world 1 reads "rr_scroller_pos_world_1", and a missing key reads 0.
	/// The stored float is truncated to an index into ll.levelInfoContainers.
	/// </summary>
	public void selectLevel(){
		int scpos = (int)PlayerPrefs.GetFloat ("rr_scroller_pos_world_" + currentWorld);
		int scrollpos = 0;

	
		
		// Only a valid level index is read.
		if (scpos< ll.levelInfoContainers.Length && scpos >=0) {
			// level_nmb - 1 becomes the button index. Results of 0 or less, or 25 or more, fall
			// back to 0. For example, a level_nmb of 4 gives scrollpos 3 and focuses btns[3].
			scrollpos = (int)ll.levelInfoContainers [scpos].level_nmb-1;
			if (scrollpos >= 25 || scrollpos <=0) {
				scrollpos = 0;
			}
		}




		ll.levelContainers [currentWorld].GetComponent<scrollMover> ().setScrollPosition (scrollpos);
		EventSystem.current.SetSelectedGameObject (ll.levelContainers [currentWorld].GetComponent<scrollMover> ().btns [scrollpos]);
	}

	public void showEndlessMode() {
		// Endless mode opens only when pg.game_modes is positive. Otherwise the error popup is
		// shown and no state changes.
		if (pg.game_modes > 0) {
			CharacterPreviewContainer.SetActive (false);
			StartCoroutine (goToMenu (5));
			StartCoroutine (showHeader (6));
			currentMenu = "endless_world_select";
			current_ui = 7;

			for (int i = 0; i < ll.endlessWorldContainers.Length; i++) {
				ll.endlessWorldContainers [i].loadWorldInfo ();
			}
		} else {
			gc.pg.showErrorPopup ("YOU HAVEN'T UNLOCKED THIS GAME MODE YET.\nCOMPLETE THE <color=\"#FF9E24FF\">TUTORIAL</color> UNLOCK IT.");
		}

	}

	/// <summary>
	/// Switches from menus to gameplay. It shows the character, resets the timer text, picks the
	/// control buttons per platform, closes whichever menu led here, and marks currentMenu "game"
	/// before a final cleanup wait.
	/// </summary>
	public IEnumerator showGameUI() {
		CharacterPreviewContainer.SetActive (false);
		CharacterContainer.SetActive (true);

		// For currentLevel 28, 53 or 78 the boss overlay is shown and reset to its defaultBoss
		// clip. Every other level hides it.
		if (gc.currentLevel == 28 || gc.currentLevel == 53 || gc.currentLevel == 78) {
			bossUI.SetActive (true);
			bossUI.GetComponent<Animator> ().Play ("defaultBoss", -1, 0f);
		} else {
			bossUI.SetActive (false);
		}

		gc.energyLost_title.SetActive (false);
		gc.stopTimer ();
		gc.timerText.text = "00:00:00";

		current_ui = 4;

		currentWorld = gc.currentWorld;


		if (cbSystemManager.platform == "mobile") {
			ui_btns [0].SetActive (true);
			ui_btns [1].SetActive (true);
			ui_btns [2].SetActive (false);
		} else {
			ui_btns [0].SetActive (false);
			ui_btns [1].SetActive (false);
			ui_btns [2].SetActive (true);
		}


		// A restart from game over closes the game-over panel. Otherwise the selection screen
		// matching gameType is hidden: 2 for world and 5 for endless.
		if (currentMenu == "game_over") {
			hideGameOver ();
		} else {
			if (gc.gameType == "world") {
				uiScreens [2].GetComponent<Animator> ().Play ("hide", -1, 0f);
				StartCoroutine (hideMenu (2));
				StartCoroutine (showHeader (0));
			} else if(gc.gameType == "endless"){
				uiScreens [5].GetComponent<Animator> ().Play ("hide", -1, 0f);
				StartCoroutine (hideMenu (5));
				StartCoroutine (showHeader (0));

			}

			hideMenuScreen ();
		}

		hitarea.SetActive (false);


		// World levels 1 and 2 skip the in-game UI and mission banner. Endless always shows them,
		// also hides ui_btns[2] and the boss overlay, and moves the pause control down.
		if (gc.gameType == "world") {
			if (gc.currentLevel > 2) {
				gameUI.Play ("show", -1, 0f);
				StartCoroutine (gc.pg.showCurrentMission ("show"));
			}
		} else {
			ui_btns [2].SetActive (false);
			gameUI.Play ("show", -1, 0f);
			StartCoroutine (gc.pg.showCurrentMission ("show"));
			gc.pg.pauseAnim.Play ("moveDown", -1, 0f);
			bossUI.SetActive (false);

		
		}

		// Set before the wait, so goBack pauses the game during the remaining half second.
		currentMenu = "game";

		yield return new WaitForSeconds (0.5f);
		// After 0.5 s the game-over, failed and index-7 screens are deactivated, whichever one was
		// open.
		uiScreens [4].SetActive (false);
		uiScreens [6].SetActive (false);
		uiScreens [7].SetActive (false);
		hitarea.SetActive (false);

	}


	public void showRobotWorkshop() {
		CharacterPreviewContainer.SetActive (true);
		currentMenu = "robot_workshop";
		StartCoroutine (goToMenu (3));
	
		pg.showStartRobot ();
		current_ui = 3;
		StartCoroutine (showHeader(5));
	}

	/// <summary>
	/// Stays on uiScreens[3] and only switches its Animator state. current_ui is unchanged, which
	/// lets goBack reverse it with "switch_select".
	/// </summary>
	public void showRobotUpgrade(string type) {
		CharacterPreviewContainer.SetActive (true);
		pg.showUpgrade (type);
		currentMenu = "robot_upgrade";
		StartCoroutine (setButtonState ());
		uiScreens [3].GetComponent<Animator> ().Play ("switch_upgrade", -1, 0f);
	}

	public void showRobotSelect() {
		CharacterPreviewContainer.SetActive (true);
		pg.showRobotSelect_so ();
		workshop_btn_id = 0;

		currentMenu = "robot_workshop";
		StartCoroutine (setButtonState ());
		uiScreens [3].GetComponent<Animator> ().Play ("switch_select", -1, 0f);
	}

	/// <summary>
	/// Only mobile opens the statistics popup. Elsewhere, only pg.loadProgress runs. currentMenu
	/// "statistics" routes the next goBack to hideHomePopup.
	/// </summary>
	public void showStats() {
		pg.loadProgress ();
		if (cbSystemManager.platform == "mobile") {

			hitarea.SetActive (true);
			home_popup.SetActive (true);
			missions_info.SetActive (false);
			home_popup.GetComponent<Animator> ().Play ("showError");
			stats_info.SetActive (true);
			stats_info.GetComponent<Animator> ().Play ("showPopup");
			currentMenu = "statistics";
			StartCoroutine (disableHitarea ());
		}
	}

	public IEnumerator disableHitarea(){
		yield return new WaitForSeconds (0.2f);
		hitarea.SetActive (false);
	}

	public void showMissionInfo() {
		pg.loadProgress ();
		if (cbSystemManager.platform == "mobile") {
			
			hitarea.SetActive (true);
			stats_info.SetActive (false);
			home_popup.SetActive (true);
			home_popup.GetComponent<Animator> ().Play ("showError");
			missions_info.SetActive (true);
			missions_info.GetComponent<Animator> ().Play ("showPopup");

			currentMenu = "missions";
			StartCoroutine (disableHitarea ());
		}
	}

	/// <summary>
	/// Plays the hide clips on both info panels whatever is open, then deactivates them and the hit
	/// area after 0.5 s. currentMenu is not changed here.
	/// </summary>
	public void hideHomePopup() {
		hitarea.SetActive (true);
		home_popup.GetComponent<Animator> ().Play ("hideError");
		missions_info.GetComponent<Animator> ().Play ("hidePopup");
		stats_info.GetComponent<Animator> ().Play ("hidePopup");
		StartCoroutine (disableHomePopup ());

	}

	public IEnumerator disableHomePopup() {
		yield return new WaitForSeconds (0.5f);
		home_popup.SetActive (false);
		missions_info.SetActive (false);
		stats_info.SetActive (false);
		hitarea.SetActive (false);

	}

	public void showOptions() {
		CharacterPreviewContainer.SetActive (false);

		currentMenu = "options";
		StartCoroutine (goToMenu (8));
		StartCoroutine (showHeader(7));
	}

	/// <summary>
	/// Sets "game" and fades menuAnim out. disableMenu deactivates it after 0.3 s, matching the
	/// clip.
	/// </summary>
	public void hideMenuScreen() {
		currentMenu = "game";
		menuAnim.GetComponent<Animator> ().Play ("hide", -1, 0f);
		hitarea.SetActive (true);
		StartCoroutine (disableMenu ());
	}

	public IEnumerator disableMenu() {
		yield return new WaitForSeconds (0.3f);
		hitarea.SetActive (false);
		menuAnim.SetActive (false);
	}

	public void showMenuScreen(int nmb) {
		menuAnim.SetActive (true);
		menuAnim.GetComponent<Animator> ().Play ("show", -1, 0f);



		// During game-over states the hit area stays as it is, because those coroutines manage it
		// themselves.
		if (currentMenu != "game_over" && currentMenu != "game_over_failed") {
			hitarea.SetActive (false);
		}
	
	
	}

	/// <summary>
	/// Shows the result panel. Controls are blocked while the panel animates in. Mobile adds share
	/// and coin-doubling buttons after a 0.5 s delay, and desktop hides them. The mission block
	/// appears only while pg.currentMission is below the number of missions. Finally every screen
	/// but 4 is deactivated, and focus goes to btns[11].
	/// </summary>
	public IEnumerator showGameOverUI() {

		controls_blocked = true;

		menuAnim.SetActive (true);
		menuAnim.GetComponent<Animator> ().Play ("hidden", -1, 0f);

		currentMenu = "game_over";
		uiScreens[4].SetActive (false);
		missions_block.SetActive (false);
		coins_double_btns.SetActive (false);
		hitarea.SetActive (true);

		// Level or sector objects and the character are hidden after 1.2 s of realtime, once the
		// panel covers them.
		StartCoroutine (hideGameObjects (1.2f));

		if (cbSystemManager.platform == "mobile") {
			go_info.SetActive (true);
			share_btn.SetActive (true);
			share_btn.GetComponent<Animator> ().Play ("show", -1, 0f);
			yield return new WaitForSeconds (0.5f);
			menuAnim.GetComponent<Animator> ().Play ("showGO", -1, 0f);

			if (pg.currentMission < pg.mission_progress.Length) {
				missions_block.SetActive (true);
				missions_block.GetComponent<Animator> ().Play ("showMobile");
			} 
			coins_double_btns.SetActive (true);
			coins_double_btns.GetComponent<Animator> ().Play ("show");
		} else {
			menuAnim.GetComponent<Animator> ().Play ("show", -1, 0f);
			go_info.SetActive (true);
			coins_double_btns.SetActive (false);

			if (pg.currentMission < pg.mission_progress.Length) {
				missions_block.SetActive (true);
				missions_block.GetComponent<Animator> ().Play ("show");
			} 

			share_btn.SetActive (false);
		}




		header.SetActive (false);

		current_ui = 4;
		for (int i = 0; i < uiScreens.Length; i++) {
			uiScreens [i].SetActive (false);
		}

		uiScreens[4].SetActive (true);

	

		yield return new WaitForSeconds (0.5f);
		controls_blocked = false;
		hitarea.SetActive (false);
		StartCoroutine (setButtonState ());
	}


	/// <summary>
	/// Same sequence as showGameOverUI for a failed run. It uses screen 6, the "showFailed" clips
	/// and a 1 s hide delay, and it turns off the hit area before the last wait instead of after
	/// it.
	/// </summary>
	public IEnumerator showGameOverFailedUI() {
		hitarea.SetActive (true);
		currentMenu = "game_over_failed";

		menuAnim.SetActive (true);

		missions_block.SetActive (false);
		menuAnim.GetComponent<Animator> ().Play ("hidden", -1, 0f);

		uiScreens[6].SetActive (false);

		controls_blocked = true;

		coins_double_btns.SetActive (false);


		StartCoroutine (hideGameObjects (1f));

		if (cbSystemManager.platform == "mobile") {
			go_info.SetActive (true);
			share_btn.SetActive (true);
			share_btn.GetComponent<Animator> ().Play ("showFailed", -1, 0f);
			yield return new WaitForSeconds (0.5f);
			menuAnim.GetComponent<Animator> ().Play ("showGO", -1, 0f);

			if (pg.currentMission < pg.mission_progress.Length) {
				missions_block.SetActive (true);
				missions_block.GetComponent<Animator> ().Play ("showMobile", -1, 0f);
			} 
			coins_double_btns.SetActive (true);
			coins_double_btns.GetComponent<Animator> ().Play ("showFailed", -1, 0f);
		} else {
			menuAnim.GetComponent<Animator> ().Play ("show", -1, 0f);
			go_info.SetActive (true);
			coins_double_btns.SetActive (false);

			if (pg.currentMission < pg.mission_progress.Length) {
				missions_block.SetActive (true);
				missions_block.GetComponent<Animator> ().Play ("show", -1, 0f);
			} 

			share_btn.SetActive (false);
		}

		header.SetActive (false);
		current_ui = 6;


		for (int i = 0; i < uiScreens.Length; i++) {
			uiScreens [i].SetActive (false);
		}
		uiScreens[6].SetActive (true);
		uiScreens[6].GetComponent<Animator> ().Play ("show", -1, 0f);
		hitarea.SetActive (false);
		yield return new WaitForSeconds (0.5f);
		controls_blocked = false;
		StartCoroutine (setButtonState ());
	}

	/// <summary>
	/// Leaves game over, or quits from pause, back to the selection screen. If paused, it also
	/// speeds up and stops the game, hides the objects and clears the paused flag. World mode
	/// reopens level select with header layout 4. Endless goes through showEndlessMode, including
	/// its unlock check.
	/// </summary>
	public void hideGameOver_select(){
		

		if (currentMenu == "pause") {
			StartCoroutine (gc.speedUpGame (0.5f));
			StartCoroutine (gc.stopGame ());
			StartCoroutine(hideGameObjects (1f));
			go.pm.gamePaused = false;
		}

		if (cbSystemManager.platform == "mobile") {

			missions_block.GetComponent<Animator> ().Play ("hideMobile", -1, 0f);
			if (currentMenu == "game_over") {
				coins_double_btns.GetComponent<Animator> ().Play ("hide", -1, 0f);
				share_btn.GetComponent<Animator> ().Play ("hide", -1, 0f);
			} else if (currentMenu == "game_over_failed") {
				coins_double_btns.GetComponent<Animator> ().Play ("hideFailed", -1, 0f);
				share_btn.GetComponent<Animator> ().Play ("hideFailed", -1, 0f);
			}

		} else {
			coins_double_btns.SetActive (false);
			share_btn.SetActive (false);
			if (pg.currentMission < pg.mission_progress.Length) {
				missions_block.GetComponent<Animator> ().Play ("hide", -1, 0f);
			} 
		}





		if (gc.gameType == "world") {
			// Started before currentMenu changes, so goToMenu picks its hide clip from the
			// previous state. The delayed setButtonState then sees "level_select" and calls
			// selectLevel.
			StartCoroutine (goToMenu (2));
			currentMenu = "level_select";

			for (int i = 0; i < ll.levelContainers.Length; i++) {
				ll.levelContainers [i].SetActive (false);
			}

			ll.levelContainers [currentWorld].SetActive (true);
			ll.worldContainers [currentWorld].loadLevelInfo ();
			StartCoroutine (showHeader (4));
		}

		if (gc.gameType == "endless") {
		
			showEndlessMode ();
		}



		StartCoroutine (disable_go_info ());
	}

	/// <summary>
	/// Closes game over for a direct restart from showGameUI. Any state other than "game_over" gets
	/// the "hideFailed" coin clip. The close ends with hideMenuScreen and the delayed go_info
	/// shutdown.
	/// </summary>
	public void hideGameOver(){
		if (cbSystemManager.platform == "mobile") {
			missions_block.GetComponent<Animator> ().Play ("hideMobile", -1, 0f);
			if (currentMenu == "game_over") {
				coins_double_btns.GetComponent<Animator> ().Play ("hide", -1, 0f);
			} else {
				coins_double_btns.GetComponent<Animator> ().Play ("hideFailed", -1, 0f);
			}
			share_btn.GetComponent<Animator> ().Play ("hide", -1, 0f);

		} else {
			coins_double_btns.SetActive (false);
			if (pg.currentMission < pg.mission_progress.Length) {
				missions_block.GetComponent<Animator> ().Play ("hide", -1, 0f);
			}
			share_btn.SetActive (false);
		}

		currentMenu = "game";


		hideMenuScreen ();
		StartCoroutine (disable_go_info ());
	}

	/// <summary>
	/// Waits 0.3 s so the hide clips can finish before the objects are deactivated.
	/// </summary>
	public IEnumerator disable_go_info() {
		yield return new WaitForSeconds (0.3f);
		share_btn.SetActive (false);
		coins_double_btns.SetActive (false);
		go_info.SetActive (false);
	}

	/// <summary>
	/// Realtime wait, so it still runs when called while paused. Which static controller hides its
	/// content depends on gc.gameType, and other types hide only the character.
	/// </summary>
	public IEnumerator hideGameObjects(float time) {
		yield return new WaitForSecondsRealtime (time);
		CharacterContainer.SetActive (false);
		if (gc.gameType == "world") {
			levelContainer.wlc.hideLevels ();
		}

		if (gc.gameType == "endless") {
			endlessController.elc.hideSectors ();
		}

	}

	/// <summary>
	/// Maps active_popup to its close call. The integer given to pg.hideUnlockPopupAnim differs per
	/// popup: 5, 0, 1, 4, 6 and 2. Popups opened over other UI restore the saved prev_btn, and the
	/// rest recompute focus. An unrecognised name closes nothing but is still cleared.
	/// </summary>
	public void hidePopup() {
		if (active_popup == "sorry") {
			pg.hideUnlockPopupAnim (5);
			StartCoroutine (setPreviousPopupButtonState ());
		} else if(active_popup == "powerup_upgrade"){
			pg.hideUnlockPopupAnim (0);
			StartCoroutine (setButtonState ());
		} else if(active_popup == "coins_buy"){
			pg.hideUnlockPopupAnim (1);
			StartCoroutine (setButtonState ());
		} else if(active_popup == "unlock"){
			pg.hideUnlockPopupAnim (4);
			StartCoroutine (setPreviousPopupButtonState ());
		} else if(active_popup == "robot_unlock"){
			pg.closeRobotUnlockPopup ();

			if (currentMenu != "game") {
				StartCoroutine (setButtonState ());
			}

		} else if(active_popup == "message"){
			pg.hideUnlockPopupAnim (6);
			StartCoroutine (setPreviousPopupButtonState ());
		} else if(active_popup == "notification"){
			gm.hideNotificationPopup (true);

			if (cbSystemManager.controller_attached == true) {
				EventSystem.current.SetSelectedGameObject (popup_btns[22]);
			}
		} else if(active_popup == "energy_recharge"){
			rm.closeEnergyPopup ();
		} else if (active_popup == "shop") {
			gc.pg.hideUnlockPopupAnim (2);

			if (cbSystemManager.controller_attached == true) {
				EventSystem.current.SetSelectedGameObject (btns[16]);
			}
		}

		// A shop opened on top of the upgrade screen's coin-purchase popup hands back to that
		// popup. active_popup becomes "coins_buy", so the next goBack closes it with
		// hideUnlockPopupAnim(1).
		if (active_popup == "shop" && currentMenu == "robot_upgrade") {
			active_popup = "coins_buy";
			if (cbSystemManager.controller_attached == true) {
				EventSystem.current.SetSelectedGameObject (popup_btns[2]);
			}
		} else {
			active_popup = string.Empty;
		}

	}

	/// <summary>
	/// Passes the string unchanged to Application.OpenURL.
	/// </summary>
	public void openUrl(string url){
		Application.OpenURL (url);
	}

}
