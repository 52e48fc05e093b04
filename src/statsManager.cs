/*
 * Totals stars and completed levels across all worlds for the menu labels, and unlocks at most one
 * world each time checkUnlocks is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class statsManager : MonoBehaviour
{
	public int max_stars;
	public int total_stars;
	public int levels_completed;
	public levelLoader ll;
	public progressController pg;
	public gameController gc;
	public Text wm_completion_label;
	public Text wm_completion_mobile_label;
	public Text endless_score;

	public void Start ()
	{
		checkLoadedStats ();
	}

	public void getProgress ()
	{
		max_stars = 0;
		total_stars = 0;
		levels_completed = 0;
		// Each world is reloaded first, so the per-level values summed below are current.
		for (int i = 0; i < ll.worldContainers.Length; i++) {
			ll.worldContainers [i].loadLevelInfo ();
		}
		for (int i = 0; i < ll.levelInfoContainers.Length; i++) {
			total_stars += ll.levelInfoContainers [i].level_stars;
			max_stars += ll.levelInfoContainers [i].max_stars;
			if (ll.levelInfoContainers [i].levelCompleted) {
				levels_completed += 1;
			}
		}
		// Shows completed levels as a whole percent: 7 of 20 gives 35.
		wm_completion_label.text = Mathf.Round ((float)levels_completed / (float)ll.levelInfoContainers.Length * 100f) + "% COMPLETED!";
		wm_completion_mobile_label.text = Mathf.Round ((float)levels_completed / (float)ll.levelInfoContainers.Length * 100f) + "% COMPLETED!";
		endless_score.text = "HIGHSCORE: " + PlayerPrefs.GetInt ("rdr_endless_world_0_hs").ToString ("n0");
	}

	public void checkLoadedStats ()
	{
		getProgress ();
		pg.loadProgress ();
	}

	/// <summary>
	/// The first matching case wins. World 1 unlocks once level 3 has a score; otherwise the first
	/// game mode is offered; otherwise the first locked world with enough stars is unlocked. The
	/// loop stops at that world even when it is world 1, which it leaves locked. total_stars comes
	/// from the last getProgress.
	/// </summary>
	public void checkUnlocks ()
	{
		if (ll.levelInfoContainers [3].level_score > 0 && ll.worldContainers [1].locked) {
			ll.worldContainers [1].unlockWorld ();
		} else if (gc.pg.game_modes == 0 && ll.levelInfoContainers [3].level_score > 0) {
			pg.showGameModeUnlock (1);
			gc.mh.SendMessage ("submitAchievement", "cb_ach_tutorial");
		} else {
			for (int i = 0; i < ll.worldContainers.Length; i++) {
				if (ll.worldContainers [i].locked && ll.worldContainers [i].stars_needed <= total_stars) {
					if (i != 1) {
						ll.worldContainers [i].unlockWorld ();
					}
					break;
				}
			}
		}
	}
}
