/*
 * Pauses and resumes a running game by switching the navigation manager's menu state, showing the
 * pause screen, and slowing or restoring game speed through the game controller. pauseGame acts
 * only while the current menu is "game" and the game is not already paused. resumeGame and
 * restartFromPause set the menu back to "game", stop the tip cycling, and hide the pause screen
 * through hidePauseContainer.
 */
using System.Collections;
using UnityEngine;

public class pauseManager : MonoBehaviour
{
	public bool gamePaused;
	public CanvasGroup bgCanvas;
	public loadManager lm;
	public navManager nm;
	public gameController gc;
	public goManager go;

	public void pauseGame ()
	{
		if (nm.currentMenu == "game" && !gamePaused) {
			gamePaused = true;
			nm.go_info.SetActive (true);
			nm.currentMenu = "pause";
			nm.current_ui = 11;
			gc.getRandomTip ();
			nm.showMenuScreen (7);
			nm.coins_double_btns.SetActive (false);
			nm.current_ui = 6;
			go.go_title_failed.text = "GAME PAUSED!\n";
			// All UI screens are hidden first, so that screen 6 is the only one visible when it is
			// shown next.
			for (int i = 0; i < nm.uiScreens.Length; i++) {
				nm.uiScreens [i].SetActive (false);
			}
			nm.uiScreens [6].SetActive (true);
			nm.missions_block.SetActive (false);
			nm.uiScreens [6].GetComponent<Animator> ().Play ("showPause", -1, 0f);
			StartCoroutine (nm.setButtonState ());
			StartCoroutine (gc.slowDownGame (0.25f));
			// The missions block appears only while missions remain, with a separate animation on
			// mobile.
			if (cbSystemManager.platform == "mobile") {
				if (gc.pg.currentMission < gc.pg.mission_progress.Length) {
					nm.missions_block.SetActive (true);
					nm.missions_block.GetComponent<Animator> ().Play ("showMobile", -1, 0f);
				}
			} else {
				if (gc.pg.currentMission < gc.pg.mission_progress.Length) {
					nm.missions_block.SetActive (true);
					nm.missions_block.GetComponent<Animator> ().Play ("show", -1, 0f);
				}
			}
		}
	}

	public void resumeGame ()
	{
		gamePaused = false;
		StartCoroutine (gc.speedUpGame (3f));
		gc.CancelInvoke ("cycleTips");
		nm.currentMenu = "game";
		StartCoroutine (hidePauseContainer ());
	}

	public void restartFromPause ()
	{
		gamePaused = false;
		// Passes 0.2 to speedUpGame where resumeGame passes 3, and then restarts the game.
		StartCoroutine (gc.speedUpGame (0.2f));
		gc.CancelInvoke ("cycleTips");
		nm.currentMenu = "game";
		StartCoroutine (hidePauseContainer ());
		gc.restartGame ();
	}

	public IEnumerator hidePauseContainer ()
	{
		nm.uiScreens [6].GetComponent<Animator> ().Play ("hidePause", -1, 0f);
		nm.hideMenuScreen ();
		// Hides the missions block only under the same missions-remaining condition that showed it
		// in pauseGame.
		if (gc.pg.currentMission < gc.pg.mission_progress.Length) {
			if (cbSystemManager.platform == "mobile") {
				nm.missions_block.GetComponent<Animator> ().Play ("hideMobile");
			} else {
				nm.missions_block.GetComponent<Animator> ().Play ("hide");
			}
		}
		StartCoroutine (nm.disable_go_info ());
		yield return new WaitForSeconds (0.5f);
	}
}
