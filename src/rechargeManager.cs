/*
 * Offers a paid continue when the player runs out of energy. On mobile, and only while no recharge
 * has been used, it shows a popup priced by distance; otherwise it plays the energy-lost title and
 * ends the run. rechargeEnergy charges coins or records an ad, returns the character to a safe
 * zone, and starts a countdown that resumes play. On boss levels 28, 53 and 78, the boss is paused
 * before the countdown and resumed when it starts.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class rechargeManager : MonoBehaviour
{
	public GameObject energyPopup;
	public GameObject countDown;
	public int coins_amount = 300;
	public GameObject[] energyPopupBtns;
	public Text coin_btn_label;
	public Text coins_available_label;
	public bool coin_recharge_used;
	/// <summary>
	/// Counts recharges. It rises in rechargeEnergy, and the popup is offered only while it is 0 or
	/// less.
	/// </summary>
	public int recharge_time;
	public bool energy_popup_active;
	public levelLoader ll;
	public progressController pg;
	public gameController gc;
	public cbSystemManager cbs;
	public GameObject bossUI;

	public void showEnergyPopup ()
	{
		if (cbSystemManager.platform == "mobile") {
			if (recharge_time <= 0) {
				energyPopup.SetActive (true);
				energy_popup_active = true;
				energyPopup.GetComponent<Animator> ().Play ("show", -1, 0f);
				gc.sc.playUISound (0);
				int coins;
				// The price comes from the character's z position, with 50 added in world mode.
				// For example, z 120 in world mode gives 170, so the price is 150 coins. Anything
				// under 150 costs 100.
				float cdist = gc.char_obj.playerStrafeObject.position.z;
				if (gc.gameType == "world") {
					cdist += 50;
				}
				if (cdist < 100f) {
					coins = 100;
				} else if (cdist < 150f) {
					coins = 100;
				} else if (cdist < 200f) {
					coins = 150;
				} else if (cdist < 250f) {
					coins = 200;
				} else if (cdist < 300f) {
					coins = 250;
				} else if (cdist < 350f) {
					coins = 300;
				} else if (cdist < 400f) {
					coins = 350;
				} else if (cdist < 700f) {
					coins = 400;
				} else if (cdist < 750f) {
					coins = 500;
				} else if (cdist < 1500f) {
					coins = 600;
				} else {
					coins = 750;
				}
				// Stored so that rechargeEnergy deducts the same price the button showed.
				coins_amount = coins;
				coin_btn_label.text = coins + " COINS";
				coins_available_label.text = "YOU HAVE " + gc.pg.coins.ToString ("n0") + " COINS.";
				Vector3 temp_pos = energyPopupBtns [1].GetComponent<RectTransform> ().localPosition;
				// Without enough coins, or after a coin recharge, the coin button is hidden and
				// the other button moves to y 0 to take its place.
				if (gc.pg.coins < coins || coin_recharge_used) {
					energyPopupBtns [0].SetActive (false);
					temp_pos.y = 0f;
				} else {
					energyPopupBtns [0].SetActive (true);
					temp_pos.y = 80f;
				}
				energyPopupBtns [1].GetComponent<RectTransform> ().localPosition = temp_pos;
				StartCoroutine (gc.nm.setPopupButtonState (1));
				gameController.ggc.nm.active_popup = "energy_recharge";
			} else {
				StartCoroutine (finishGame ());
			}
		} else {
			StartCoroutine (finishGame ());
		}
	}

	public IEnumerator finishGame ()
	{
		gc.energyLost_title.SetActive (true);
		gc.energyLost_title.GetComponent<Animator> ().Play ("showEnergyLost", -1, 0f);
		yield return new WaitForSeconds (0.9f);
		gc.char_obj.endGame ();
	}

	public void closeEnergyPopup ()
	{
		energyPopup.GetComponent<Animator> ().Play ("hide");
		gc.sc.playUISound (1);
		// Declining restores the normal time scale before ending the game.
		Time.timeScale = 1f;
		gc.char_obj.endGame ();
		StartCoroutine (hideEnergyPopup ());
		energy_popup_active = false;
		gc.nm.active_popup = string.Empty;
	}

	public IEnumerator hideEnergyPopup ()
	{
		yield return new WaitForSeconds (0.5f);
		energyPopup.SetActive (false);
		energy_popup_active = false;
		gameController.ggc.nm.active_popup = string.Empty;
	}

	public void rechargeEnergy (string type)
	{
		if (gc.currentLevel == 28) {
			ll.boss1.pauseBoss ();
		} else if (gc.currentLevel == 53) {
			ll.boss2.pauseBoss ();
		} else if (gc.currentLevel == 78) {
			ll.boss3.pauseBoss ();
		}
		recharge_time++;
		energyPopup.GetComponent<Animator> ().Play ("hide");
		gc.char_obj.resetToSafeZone ();
		// An ad clears coin_recharge_used so coins can be offered again. Paying with coins sets it
		// unless ads were removed. Any other type charges nothing.
		if (type == "ad") {
			gameController.ggc.mh.SendMessage ("trackEvent", "Recharge : Video Ad ");
			coin_recharge_used = false;
		} else if (type == "coins") {
			gc.pg.coins -= coins_amount;
			gc.pg.saveProgress ();
			coins_available_label.text = "YOU HAVE " + gc.pg.coins.ToString ("n0") + " COINS.";
			gameController.ggc.mh.SendMessage ("trackEvent", "Recharge : Coins ");
			if (!cbs.ads_removed) {
				coin_recharge_used = true;
			}
		}
		StartCoroutine (startCountDown ());
		StartCoroutine (hideEnergyPopup ());
		gc.nm.gameUI.Play ("show", -1, 0f);
	}

	public IEnumerator startCountDown ()
	{
		if (gc.currentLevel == 28) {
			StartCoroutine (ll.boss1.resumeBoss ());
		} else if (gc.currentLevel == 53) {
			StartCoroutine (ll.boss2.resumeBoss ());
		} else if (gc.currentLevel == 78) {
			StartCoroutine (ll.boss3.resumeBoss ());
		}
		countDown.SetActive (true);
		countDown.GetComponent<Animator> ().Play ("show", -1, 0f);
		// Play resumes 3.5 s after the countdown appears, and the countdown object is hidden 1 s
		// after that.
		yield return new WaitForSeconds (3.5f);
		gc.char_obj.resumeGame ();
		yield return new WaitForSeconds (1f);
		countDown.SetActive (false);
	}
}
