/*
 * Drives one world's menu entry. loadLevelInfo reads the stored lock flag, reloads each level, and
 * totals score, stars and completion for the labels. loadLevels opens the world's levels or
 * explains why it is locked. unlockWorld stores the unlock and shows the popup, while
 * unlockWorld_bg only stores it.
 */
using UnityEngine;
using UnityEngine.UI;

public class worldInfo : MonoBehaviour
{
	public int world_nmb;
	public string world_title;
	public int world_stars;
	public GameObject locked_content;
	public GameObject unlocked_content;
	public Text stars_needed_label;
	public Text stars_needed_info;
	public Image bg_image;
	public Sprite[] bg_sprite;
	public int score;
	public int levels_completed;
	public Text world_nmb_txt;
	public Text world_title_txt;
	public Text world_score_txt;
	public Text world_rank_txt;
	public Text world_stars_txt;
	public bool firstWorld;
	public bool lastWorld;
	public levelInfo[] levels;
	public progressController pg;
	public navManager nm;
	public Image background;
	public int max_stars = 3;
	public bool locked = true;
	public int stars_needed = 50;

	public void loadLevelInfo ()
	{
		// A stored 1 means unlocked, and a missing key reads as 0. A "COMING SOON" world is forced
		// locked unless it is the first world, which is always unlocked.
		int val = PlayerPrefs.GetInt ("rdr_world_locked_" + world_nmb);
		if (world_title == "COMING SOON") {
			val = 0;
		}
		if (val == 1 || firstWorld) {
			bg_image.sprite = bg_sprite [0];
			if (!firstWorld) {
				background.color = new Color (1f, 1f, 1f, 1f);
			} else {
				background.color = new Color (1f, 1f, 1f, 0f);
			}
			unlocked_content.SetActive (true);
			locked_content.SetActive (false);
			locked = false;
		} else {
			locked = true;
			bg_image.sprite = bg_sprite [0];
			background.color = new Color (1f, 1f, 1f, 0f);
			unlocked_content.SetActive (false);
			locked_content.SetActive (true);
			stars_needed_label.text = string.Empty + stars_needed;
			// World 1 keeps its existing locked info text.
			if (world_nmb != 1) {
				stars_needed_info.text = "COLLECT " + stars_needed + " STARS\nTO UNLOCK THIS WORLD.";
			}
		}
		if (!locked) {
			bg_image.color = new Color (0.35f, 0.35f, 0.35f, 1f);
		} else {
			bg_image.color = new Color (0.17f, 0.17f, 0.17f, 1f);
		}
		// Displayed world numbers start at 1.
		world_nmb_txt.text = string.Empty + (world_nmb + 1);
		world_title_txt.text = world_title;
		score = 0;
		max_stars = 0;
		world_stars = 0;
		levels_completed = 0;
		for (int i = 0; i < levels.Length; i++) {
			levels [i].loadLevelInfo ();
			score += levels [i].level_score;
			world_stars += levels [i].level_stars;
			max_stars += levels [i].max_stars;
			if (levels [i].levelCompleted) {
				levels_completed += 1;
			}
		}
		world_score_txt.text = string.Empty + score.ToString ("n0");
		world_stars_txt.text = world_stars + " / " + max_stars;
		float completed = 0f;
		if (levels.Length > 0) {
			// Not rounded: 3 of 8 levels shows "37.5% COMPLETED".
			completed = (float)levels_completed / (float)levels.Length * 100f;
			world_rank_txt.text = completed + "% COMPLETED";
		} else {
			world_rank_txt.text = "0% COMPLETED";
		}
		// Sent on every load once all stars are collected; a world without stars sends nothing.
		// Worlds above 3 send an empty achievement name.
		if (max_stars > 0 && world_stars >= max_stars) {
			string achievement = string.Empty;
			if (world_nmb == 0) {
				achievement = "cb_ach_tutorial_stars";
			} else if (world_nmb == 1) {
				achievement = "cb_ach_hangar_stars";
			} else if (world_nmb == 2) {
				achievement = "cb_ach_forest_stars";
			} else if (world_nmb == 3) {
				achievement = "cb_ach_hh_stars";
			}
			gameController.ggc.mh.SendMessage ("submitAchievement", achievement);
		}
	}

	public void loadLevels ()
	{
		if (locked) {
			if (world_title == "COMING SOON") {
				pg.showErrorPopup ("THIS WORLD IS NOT YET AVAILABLE.\nOUR ENGINEERS ARE HARD AT WORK TO PUT THE LAST OBSTACLES IN PLACE.\nPLEASE COME BACK AT A LATER TIME.");
			} else {
				// Remaining stars use the stats manager's total, so 50 needed with 32 collected
				// shows 18.
				pg.showErrorPopup ("YOU HAVEN'T UNLOCKED THIS WORLD YET.\nCOLLECT <color=\"#FF9E24FF\">" + (stars_needed - pg.sm.total_stars) + "</color> MORE STARS TO UNLOCK IT!");
			}
		} else {
			nm.showWorldLevels (world_nmb);
		}
	}

	/// <summary>
	/// Stores the unlock so that the next loadLevelInfo keeps the world open.
	/// </summary>
	public void unlockWorld ()
	{
		bg_image.sprite = bg_sprite [0];
		unlocked_content.SetActive (true);
		locked_content.SetActive (false);
		locked = false;
		PlayerPrefs.SetInt ("rdr_world_locked_" + world_nmb, 1);
		pg.showUnlockPopup (world_nmb);
	}

	/// <summary>
	/// Unlocks the world and stores the flag without changing the UI or showing a popup.
	/// </summary>
	public void unlockWorld_bg ()
	{
		locked = false;
		PlayerPrefs.SetInt ("rdr_world_locked_" + world_nmb, 1);
	}
}
