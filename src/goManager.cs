/*
 * Builds and animates the end-of-run screen for level runs and endless runs, and stores any better
 * result. showGameOver takes one of two paths. The failure path stops early. The finish path fills
 * in stars, stats and coins, and saves a better score or star count to both PlayerPrefs and
 * ll.levelInfoContainers. It then unlocks the next level and reveals each goal row after a short
 * delay. It counts the goals met against max_goals and pays the coin reward only when every goal
 * is met. showEndlessGameOver lists per-action bonuses and adds them to gc.score one by one
 * through popGoScore. Both paths keep nm.hitarea active while they run and deactivate it at the
 * end.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class goManager : MonoBehaviour
{
    // UI Elements
    public int highscore;
	/// <summary>
	/// Index 0 is used for a star that was not earned and index 1 for an earned one.
	/// </summary>
	public Sprite[] starSprites;
	public GameObject new_hs;
    public GameObject nextBtn;
    public GameObject nextBtn_icon;
    public Sprite next_icon;
    public Sprite locked_icon;
    public Animator shareBtn;

	// Text Elements
	public Text go_title;
	public Text go_title_failed;

	public Text go_stats_labels;
	public Text go_stats_values;

	/// <summary>
	/// Three images, one per level star, driven by star1, star2 and star3 in showGameOver.
	/// </summary>
	public Image[] go_goals_stars;
    /// <summary>
    /// Slot 0 gets the coins or targets icon and slot 1 gets the crates or enemies icon, taken from
    /// nm.icon_sprites.
    /// </summary>
    public Image[] go_goals_icons;

    /// <summary>
    /// Holds the first goal row, which shows coins or targets depending on which count the level
    /// needs.
    /// </summary>
    public GameObject go_goals_coins_obj;
    public Text go_goals_coins;

    /// <summary>
    /// This row shows the time goal: its text is the level's time_needed, and it passes when
    /// gc.timeTaken is within it.
    /// </summary>
    public GameObject go_goals_targets_obj;
	public Text go_goals_targets;

    /// <summary>
    /// Shows crates or enemies; levels that need neither use the flawless row instead.
    /// </summary>
    public GameObject go_goals_crates_obj;
    public Text go_goals_crates;

    public GameObject go_goals_flawless_obj;
    public RectTransform go_goals_container;

    public Text go_goals_completion;
    public Text go_goals_failed;

    public GameObject go_level_complete;

    public RectTransform go_btns_pos;

	// Other Elements
	public GameObject go_new_highscore;
    public GameObject next_lvl_btn;

    /// <summary>
    /// Indices 0 to 4 hold the counts and 5 to 9 the matching bonuses, both in the order crates,
    /// targets, coins, enemies, stars.
    /// </summary>
    public Text[] go_endless_action_labels;
    public Text go_endless_score_label;
    public Animator go_endless_score_anim;
    /// <summary>
    /// Revealed one at a time in the order crates, targets, coins, enemies, stars, each with its
    /// bonus added through popGoScore.
    /// </summary>
    public GameObject[] go_endless_action_obj;
    /// <summary>
    /// Five buttons. The finish path shows 0 to 3 and hides 4; the endless path shows 0, 1 and 4
    /// and hides 2 and 3.
    /// </summary>
    public GameObject[] go_btns;

	// Scripts
	public levelLoader ll;
	public navManager nm;
    public progressController pg;
    public gameController gc;
    public statsManager sm;
    public optionsManager om;
    public cbSystemManager cbs;
    public pauseManager pm;

    // Game Over Screen
	public IEnumerator showGameOver(int score, int lvl, int type, int stars_hit, int star1, int star2, int star3, string state)
	{
        // A star counts as earned only when its flag equals 1; any other value shows the unearned
        // sprite. The state "FAILED!" selects the failure branch.
        gc.sneeuw.Stop();

        // The failure path shows menu 4 like the finish path, but unlocks nothing and saves no
        // score. It ends there: the goal display, reward, ad and recording stop below are the
        // finish path's.
        if(state == "FAILED!")
        {
            // Disable Hitarea
            nm.hitarea.SetActive(true);

            // World numbers shown are currentWorld plus one, so currentWorld 1 with level_nmb 7
            // gives "LEVEL 2-7" followed by the state in size-100 rich text.
            go_title_failed.text = "LEVEL " + (nm.currentWorld + 1) + "-" + "" + ll.levelInfoContainers[lvl].level_nmb + " \n<size=100>" + state + "</size>"; 
            nm.showMenuScreen(4);

            gc.getRandomTip();

            StartCoroutine(nm.showGameOverFailedUI());

            // Incremented before pg.saveProgress runs below.
            gc.pg.times_died++;

            // Submit to Game Services
            gc.mh.SendMessage("failLevel");
            gc.mh.SendMessage("setProgression", "Failed");

            gc.pg.coins_earned.text = "" + gc.gameCoins + "";

            // The double-coins button appears only for 1 to 250 coins; 0 coins or 251 and more
            // hide it.
            if(gc.gameCoins <= 250 && gc.gameCoins > 0)
            {
                gc.pg.coins_double_btn.SetActive(true);
             }
            else
            {
                gc.pg.coins_double_btn.SetActive(false);
            }

            pg.saveProgress();

            gc.cleanMemory();
            yield return new WaitForSeconds(0.5f);

            if(om.allow_recording == true)
            {
                gc.mh.SendMessage("StopRecording", score);
            }

            // Video ads are offered only when one is ready, ads are not removed and
            // gc.currentLevel is above 3.
            if (om.adready == true && !cbs.ads_removed && gc.currentLevel > 3)
            {
                cbs.showVideoAd();
            }

            nm.hitarea.SetActive(false);
            yield break;
        }
        else
        {
            // Get Information
            int nextLevel = lvl + 1;

            // Disable Menu Screen
            gc.mh.SendMessage("disablePause");

            // These are the same three level numbers on which levelLoader.setupLevel calls
            // pauseBoss on the matching boss.
            if (gc.currentLevel == 28)
            {
                ll.boss1.killBoss();
            }
            else if (gc.currentLevel == 53)
            {
                ll.boss2.killBoss();
            }
            else if (gc.currentLevel == 78)
            {
                ll.boss3.killBoss();
            }

            // Disable Hitarea
            nm.hitarea.SetActive(true);

            // Set this Mission as Complete
            gc.pg.setGoMission();

            // Show Game Over Screen
            nm.currentMenu = "game_over";
            nm.current_ui = 4;
            nm.showMenuScreen(4);
            StartCoroutine(nm.showGameOverUI());
            new_hs.SetActive(false);

			// Hide UI Bars
            if (gc.char_obj.rm.recharge_time > 0 && cbSystemManager.platform == "mobile")
            {
            }
            else
            {
                // Level index 0 plays "hideSlide", 1 plays "hideEnergy" and every other index
                // plays "hide". On mobile with recharge_time above zero, no hide animation plays.
                if (lvl == 0)
                {
                    nm.gameUI.Play("hideSlide");
                }
                else if(lvl == 1)
                {
                    nm.gameUI.Play("hideEnergy");
                }
                else
                {
                    nm.gameUI.Play("hide");
                }
            }

            // Cleared after the test above, so the next run starts from zero.
            gc.char_obj.rm.recharge_time = 0;

            go_btns[0].SetActive(true);
            go_btns[1].SetActive(true);
            go_btns[2].SetActive(true);
            go_btns[3].SetActive(true);
            go_btns[4].SetActive(false);

            // Four visible buttons sit with the row at x 360; the endless layout uses 475.
            Vector2 btns_pos = go_btns_pos.localPosition;
            btns_pos.x = 360;
            go_btns_pos.localPosition = btns_pos;

            next_lvl_btn.SetActive(true);

			// Game Over Label
			go_title.text = "LEVEL " + (nm.currentWorld + 1) + "-" + "" + ll.levelInfoContainers[lvl].level_nmb + " \n<size=70>FINISHED!</size>";

			// Set Level Complete Stars
			if (star1 == 1)
			{
				// Each of the three stars is set on its own, so partial results such as 1, 0, 1
				// show the middle star empty.
				go_goals_stars[0].sprite = starSprites[1];
			}
			else
			{
				go_goals_stars[0].sprite = starSprites[0];
			}

			if (star2 == 1)
			{
				go_goals_stars[1].sprite = starSprites[1];
			}
			else
			{
				go_goals_stars[1].sprite = starSprites[0];
			}

			if (star3 == 1)
			{
				go_goals_stars[2].sprite = starSprites[1];
			}
			else
			{
				go_goals_stars[2].sprite = starSprites[0];
			}

            // Show Collected Coins
            gc.pg.coins_earned.text = "" + gc.gameCoins + "";

            if (gc.gameCoins <= 250 && gc.gameCoins > 0)
            {
                gc.pg.coins_double_btn.SetActive(true);
            }
            else
            {
                gc.pg.coins_double_btn.SetActive(false);
            }

			// Game Stats
			go_stats_labels.text = "SCORE:" +
				"\nTIME:" +
				"\nACCURACY:" +
                "\nENERGY LEFT:" ;

			// Values line up with the four labels above. "n0" adds group separators and no
			// decimals, so 12345 shows as 12,345 under a culture that groups with commas.
			go_stats_values.text = "" + score.ToString("n0") +
				"\n" + gc.timerText.text +
				"\n" + gc.level_accuracy + "%" +
                "\n" + gc.level_energy_left + "%" +
                "\n";

			// Game Coins
			pg.go_coins_earned_label.text = "" + gc.gameCoins.ToString("n0") + "";

            // Game Goals
            go_goals_coins_obj.SetActive(false);
            // All goal rows and the completion banner start hidden; the sequence further down
            // reveals them one at a time.
            go_goals_crates_obj.SetActive(false);
            go_goals_targets_obj.SetActive(false);
            go_goals_flawless_obj.SetActive(false);

            go_level_complete.SetActive(false);

            // Update Goal Values
            yield return new WaitForSeconds(0.2f);

			// Set Highscore
			if (state != "FAILED!")
			{
                // The stored score is replaced only when the new one is strictly higher, so a tie
                // shows no new-highscore marker. PlayerPrefs and the container are both written so
                // they agree.
                highscore = ll.levelInfoContainers[lvl].level_score;

                if (score > highscore)
                {
                    go_new_highscore.SetActive(true);
                    PlayerPrefs.SetInt("rdr_lvl_score_" + lvl + "", score);
                    ll.levelInfoContainers[lvl].level_score = score;
                }
                else
                {
                    go_new_highscore.SetActive(false);
                }

                // Stars can only rise: a 1-star rerun of a 3-star level leaves 3 stored.
                int currentStars = ll.levelInfoContainers[lvl].level_stars;

                if(stars_hit > currentStars)
                {
                    ll.levelInfoContainers[lvl].level_stars = stars_hit;
                    PlayerPrefs.SetInt("rdr_lvl_stars_" + lvl + "", stars_hit);
                }

                // Load Progress
                sm.getProgress();

                // Unlock the Next Level
                if (nextLevel < ll.levelInfoContainers.Length)
                {
                    // Skipped on the last index, which has no next level to unlock.
                    ll.levelInfoContainers[nextLevel].unlockLevel();
                }

                // Post to Leaderboards
                gc.mh.SendMessage("completeLevel", score);
                gc.mh.SendMessage("setProgression", "Completed");
                gc.mh.SendMessage("setGameScore", score);
            }

            // checkNextWorld already sets the icon; the branches here set the same sprite and size
            // as it does. The locked icon is sized 100x100 and the next icon 46x74.
            if (checkNextWorld(nextLevel) == false)
            {
                nextBtn_icon.GetComponent<Image>().sprite = locked_icon;
                nextBtn_icon.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
            }
            else
            {
                nextBtn_icon.GetComponent<Image>().sprite = next_icon;
                nextBtn_icon.GetComponent<RectTransform>().sizeDelta = new Vector2(46, 74);
            }

            // Shown once: after the flag is stored, GetString no longer returns an empty string.
            if (gc.pg.time_played >= 1200 && PlayerPrefs.GetString("cb_rating_showed") == string.Empty)
            {
                gc.mh.SendMessage("rateGame");
                PlayerPrefs.SetString("cb_rating_showed", "popup_shown");
            }
        }

        yield return new WaitForSeconds(0.1f);

        // The first goal, all three stars, is counted in max_goals from the start; goals_completed
        // is compared with max_goals before the reward.
        int goals_completed = 0;
        int max_goals = 1;

        // The time goal's text is filled in now, before its row is revealed.
        go_goals_targets.text = "" + gc.FormatTimeSeconds(ll.levelInfoContainers[lvl].time_needed);

        // If a level needs neither coins nor targets, this slot's text and icon are left as they
        // were.
        if (ll.levelInfoContainers[lvl].coins_needed > 0)
        {
            go_goals_coins.text = ""+ gc.coins_level + " / " + ll.levelInfoContainers[lvl].coins_needed;
            go_goals_icons[0].sprite = nm.icon_sprites[0];
        }
        else if(ll.levelInfoContainers[lvl].targets_needed > 0)
        {
            go_goals_coins.text =  "" + gc.targets_level + " / " + ll.levelInfoContainers[lvl].targets_needed;
            go_goals_icons[0].sprite = nm.icon_sprites[1];
        }

        if(ll.levelInfoContainers[lvl].crates_needed > 0)
        {
            go_goals_crates.text =  "" + gc.crates_level + " / " + ll.levelInfoContainers[lvl].crates_needed;
            go_goals_icons[1].sprite = nm.icon_sprites[2];
        }
        else if(ll.levelInfoContainers[lvl].enemies_needed > 0)
        {
            go_goals_crates.text =  "" + gc.enemies_level + " / " + ll.levelInfoContainers[lvl].enemies_needed;
            go_goals_icons[1].sprite = nm.icon_sprites[3];
        }

        if(star1 == 1 && star2 == 1 && star3 == 1)
        {

            // Only all three stars together count as a goal; two of three adds nothing.
            goals_completed += 1;
        }

        // A level with level_nmb 25 has 3 goals (stars, time, flawless); every other level has 4
        // (stars, coins or targets, time, and crates, enemies or flawless).
        if (ll.levelInfoContainers[lvl].level_nmb != 25)
        {
            max_goals += 3;
        }
        else
        {
            max_goals += 2;
        }

        Vector2 goc_pos = go_goals_container.localPosition;

        // With 3 goals the container moves to x -132, otherwise it sits at 0.
        if (max_goals == 3)
        {
            goc_pos.x = -132;
        }
        else
        {
            goc_pos.x = 0;
        }

        go_goals_container.localPosition = goc_pos;

        // Level 25 skips the coins-or-targets row entirely.
        if (ll.levelInfoContainers[lvl].level_nmb != 25)
        {
            yield return new WaitForSeconds(0.25f);
            go_goals_coins_obj.SetActive(true);
                   
            if (ll.levelInfoContainers[lvl].coins_needed > 0)
            {
                if (gc.coins_level >= ll.levelInfoContainers[lvl].coins_needed)
                {
                    go_goals_coins_obj.GetComponent<Animator>().Play("showComplete", -1, 0);
                    // A met goal is shown capped at its target, so 37 coins against a need of 30
                    // reads "30 / 30".
                    go_goals_coins.text = "" + ll.levelInfoContainers[lvl].coins_needed + " / " + ll.levelInfoContainers[lvl].coins_needed + "";
                    goals_completed += 1;
                }
                else
                {
                    go_goals_coins_obj.GetComponent<Animator>().Play("showFail", -1, 0);
                }
            }
            else
            {
                // This branch runs whenever coins_needed is not positive, comparing targets_level
                // with targets_needed whatever its value.
                if (gc.targets_level >= ll.levelInfoContainers[lvl].targets_needed)
                {
                    go_goals_coins_obj.GetComponent<Animator>().Play("showComplete", -1, 0);
                    go_goals_coins.text = "" + ll.levelInfoContainers[lvl].targets_needed + " / " + ll.levelInfoContainers[lvl].targets_needed + "";
                    goals_completed += 1;
                }
                else
                {
                    go_goals_coins_obj.GetComponent<Animator>().Play("showFail", -1, 0);
                }
            }
            
        }

        yield return new WaitForSeconds(0.15f);
            
        go_goals_targets_obj.SetActive(true);

        // An equal time passes: the check is less than or equal.
        if (gc.timeTaken <= ll.levelInfoContainers[lvl].time_needed)
        {
            go_goals_targets_obj.GetComponent<Animator>().Play("showComplete", -1, 0);
            goals_completed += 1;
        }
        else
        {
            go_goals_targets_obj.GetComponent<Animator>().Play("showFail", -1, 0);
        }

        if (ll.levelInfoContainers[lvl].level_nmb != 25)
        {
            yield return new WaitForSeconds(0.15f);

            // The third slot is crates if any are needed, else enemies, else the flawless check.
            if (ll.levelInfoContainers[lvl].crates_needed > 0)
            {
                go_goals_crates_obj.SetActive(true);

                if (gc.crates_level >= ll.levelInfoContainers[lvl].crates_needed)
                {
                    go_goals_crates.text = "" + ll.levelInfoContainers[lvl].crates_needed + " / " + ll.levelInfoContainers[lvl].crates_needed + "";
                    go_goals_crates_obj.GetComponent<Animator>().Play("showComplete", -1, 0);
                    goals_completed += 1;
                }
                else
                {
                    go_goals_crates_obj.GetComponent<Animator>().Play("showFail", -1, 0);
                }
            }
            else if (ll.levelInfoContainers[lvl].enemies_needed > 0)
            {
                go_goals_crates_obj.SetActive(true);

                if (gc.enemies_level >= ll.levelInfoContainers[lvl].enemies_needed)
                {
                    go_goals_crates.text = "" + ll.levelInfoContainers[lvl].enemies_needed + " / " + ll.levelInfoContainers[lvl].enemies_needed + "";
                    go_goals_crates_obj.GetComponent<Animator>().Play("showComplete", -1, 0);
                    goals_completed += 1;
                }
                else
                {
                    go_goals_crates_obj.GetComponent<Animator>().Play("showFail", -1, 0);
                }
            }
            else
            {
                go_goals_flawless_obj.SetActive(true);

                if (gc.flawless)
                {
                    go_goals_flawless_obj.GetComponent<Animator>().Play("showComplete", -1, 0);
                    goals_completed += 1;
                }
                else
                {
                    go_goals_flawless_obj.GetComponent<Animator>().Play("showFail", -1, 0);
                }
            }
        }
        else
        {
            // On level 25 the third goal is always flawless.
            go_goals_flawless_obj.SetActive(true);

            if (gc.flawless)
            {
                go_goals_flawless_obj.GetComponent<Animator>().Play("showComplete", -1, 0);
                goals_completed += 1;
            }
            else
            {
                go_goals_flawless_obj.GetComponent<Animator>().Play("showFail", -1, 0);
            }
        }

        yield return new WaitForSeconds(0.3f);

        int coin_reward = 150;

        // The reward depends only on level_nmb: 1 to 5 give 25, up to 10 give 50, up to 15 give
        // 75, up to 20 give 100, up to 24 give 125, and 25 or more give 150. For example level 12
        // gives 75.
        if (ll.levelInfoContainers[lvl].level_nmb <= 5)
        {
            coin_reward = 25;
        }
        else if(ll.levelInfoContainers[lvl].level_nmb <= 10)
        {
            coin_reward = 50;
        }
        else if (ll.levelInfoContainers[lvl].level_nmb <= 15)
        {
            coin_reward = 75;
        }
        else if (ll.levelInfoContainers[lvl].level_nmb <= 20)
        {
            coin_reward = 100;
        }
        else if (ll.levelInfoContainers[lvl].level_nmb <= 24)
        {
            coin_reward = 125;
        }
        else
        {
            coin_reward = 150;
        }


        go_goals_completion.text = "" + "+" + coin_reward + " COINS!" + "";

        // Only a full set of goals pays the reward and stores the completion flag in both
        // PlayerPrefs and the container. Otherwise the banner plays "showFail" and names the
        // reward that was missed.
        if (goals_completed >= max_goals)
        {
            go_level_complete.SetActive(true);
            go_level_complete.GetComponent<Animator>().Play("show");

            yield return new WaitForSeconds(0.3f);

            StartCoroutine(pg.showCoinsWon(gc.gameCoins, coin_reward));

            PlayerPrefs.SetInt("rdr_lvl_completed_" + lvl, 1);
            ll.levelInfoContainers[lvl].levelCompleted = true;
        }
        else
        {
            go_goals_failed.text = "" + "COMPLETE ALL GOALS TO RECEIVE " + coin_reward + " COINS.";
            go_level_complete.SetActive(true);
            go_level_complete.GetComponent<Animator>().Play("showFail");
        }

        // Submit Score
        ll.worldContainers[nm.currentWorld].loadLevelInfo();
        // loadLevelInfo is called first, so the world score read here reflects the values just
        // saved.
        gc.mh.SendMessage("submitScore", ll.worldContainers[nm.currentWorld].score);

        // Show Video Ad
        if (om.adready == true && !cbs.ads_removed && gc.currentLevel > 3)
        {
            cbs.showVideoAd();
        }

        // Get Progress
        sm.checkUnlocks();

        yield return new WaitForSeconds(0.2f);

        // Stop Recording
        if (om.allow_recording == true)
        {
            gc.mh.SendMessage("StopRecording", score);
        }

        // Clean Memory
        gc.cleanMemory();

        // Refreshed again after checkUnlocks, using the same index as nextLevel.
        if (checkNextWorld(lvl+1) == false)
        {
            nextBtn_icon.GetComponent<Image>().sprite = locked_icon;
            nextBtn_icon.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
        }
        else
        {
            nextBtn_icon.GetComponent<Image>().sprite = next_icon;
            nextBtn_icon.GetComponent<RectTransform>().sizeDelta = new Vector2(46, 74);
        }

        // Enable Hitarea
        yield return new WaitForSeconds(0.5f);
        // The final 0.5 s wait lets the last animations play before nm.hitarea is deactivated.
        nm.hitarea.SetActive(false);

    }

    // Check next world
    public bool checkNextWorld(int next_lvl)
    {
        // Returns whether the next button leads somewhere, and sets nextBtn_icon to match as a
        // side effect. On a world's last level, the answer is false past the final world or when
        // the next world is locked. Otherwise next_lvl's own locked flag decides, so next_lvl must
        // be a valid index.
        if(nm.lastLevel == true)
        {
            // Next World
            int next_world = nm.currentWorld + 1;

            if(next_world >= ll.worldContainers.Length)
            {
                nextBtn_icon.GetComponent<Image>().sprite = locked_icon;
                nextBtn_icon.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
                return false;
            }
            else
            {
                if(ll.worldContainers[next_world].locked == false)
                {
                    nextBtn_icon.GetComponent<Image>().sprite = next_icon;
                    nextBtn_icon.GetComponent<RectTransform>().sizeDelta = new Vector2(46, 74);
                    return true;
                }
                else
                {
                    nextBtn_icon.GetComponent<Image>().sprite = locked_icon;
                    nextBtn_icon.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
                    return false;
                }
           }
        }
        else
        {
            if(ll.levelInfoContainers[next_lvl].locked == true)
            {
                nextBtn_icon.GetComponent<Image>().sprite = locked_icon;
                nextBtn_icon.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
                return false;
            }
            else
            {
                nextBtn_icon.GetComponent<Image>().sprite = next_icon;
                nextBtn_icon.GetComponent<RectTransform>().sizeDelta = new Vector2(46, 74);
                return true;
            }
        }
    }

    // Endless Game Over
    public IEnumerator showEndlessGameOver(int score)
    {
        gc.sneeuw.Stop();

        gc.mh.SendMessage("disablePause");

        // Enable Hitarea
        nm.hitarea.SetActive(true);

        // Endless uses the same menu index 4 and currentMenu as the finish path, so the share
        // popup plays its normal variants.
        nm.showMenuScreen(4);
        nm.currentMenu = "game_over";
        nm.current_ui = 4;
        StartCoroutine(nm.showGameOverUI());

        go_btns[3].SetActive(false);
        go_btns[4].SetActive(true);

        // Hide Next Level Btn
        next_lvl_btn.SetActive(false);

        // Set this Mission as Complete
        gc.pg.setGoMission();

        gc.pg.coins_earned.text = "" + gc.gameCoins + "";

        if (gc.gameCoins <= 250 && gc.gameCoins > 0)
        {
            gc.pg.coins_double_btn.SetActive(true);
        }
        else
        {
            gc.pg.coins_double_btn.SetActive(false);
        }

        // Get Distance
        string distance = "";

        // Below 1000 m the value shows in whole metres, for example 850 gives "850m"; from 1000 m
        // it shows in kilometres to two decimals, for example 1500 gives "1.50km".
        if (gc.meters_run < 1000)
        {
            distance = "" + gc.meters_run.ToString("n0") + "m";
        }
        else
        {
            distance = "" + (gc.meters_run / 1000f).ToString("F2") + "km";
        }

        go_btns[0].SetActive(true);
        go_btns[1].SetActive(true);
        go_btns[2].SetActive(false);

        Vector2 btns_pos = go_btns_pos.localPosition;
        btns_pos.x = 475;
        go_btns_pos.localPosition = btns_pos;

        // Submit to Game Services
        gc.mh.SendMessage("completeLevel", score);
        
        // Action rows start hidden and are revealed later, one every 0.3 s.
        for(int a = 0; a < go_endless_action_obj.Length; a++)
        {
            go_endless_action_obj[a].SetActive(false);
        }

        go_endless_score_label.text = "" + score.ToString("n0") + "";
        go_stats_labels.text = "DISTANCE:" +
            "\nTIME:" +
            "\nACCURACY:" +
            "\nENERGY RECHARGES:";

        go_stats_values.text = "" + distance +
            "\n" + gc.timerText.text +
            "\n" + gc.level_accuracy+ "%" +
            "\n" + gc.energy_pickup + "" +
            "\n";

        // Get Coins
        pg.go_coins_earned_label.text = "" + gc.gameCoins.ToString("n0") + "";

        // Action Coins
        int crates_bonus = gc.crates_ds * 25;
        // Bonus rates are 25 per crate, target and enemy, 15 per star and 5 per coin; for example
        // 4 crates give 100.
        int targets_bonus = gc.targets_ds * 25;
        int stars_bonus = gc.stars * 15;
        int coins_bonus = gc.coins_level * 5;
        int enemies_bonus = gc.enemies_ds * 25;

        // Each count label at index i pairs with its bonus label at index i + 5.
        go_endless_action_labels[0].text = "" + gc.crates_ds + "";
        go_endless_action_labels[5].text = "+" + crates_bonus;

        go_endless_action_labels[1].text = "" + gc.targets_ds + "";
        go_endless_action_labels[6].text = "+" + targets_bonus;

        go_endless_action_labels[2].text = "" + gc.coins_level + "";
        go_endless_action_labels[7].text = "+" + coins_bonus;

        go_endless_action_labels[3].text = "" + gc.enemies_ds + "";
        go_endless_action_labels[8].text = "+" + enemies_bonus;

        go_endless_action_labels[4].text = "" + gc.stars + "";
        go_endless_action_labels[9].text = "+" + stars_bonus;

        yield return new WaitForSeconds(0.5f);

        // Set Highscore
        highscore = PlayerPrefs.GetInt("rdr_endless_world_" + gc.currentWorld + "_hs");

        // Endless highscores are kept per world under a key built from gc.currentWorld, and are
        // replaced only by a strictly higher score.
        if (score > highscore)
        {
            new_hs.SetActive(true);
            PlayerPrefs.SetInt("rdr_endless_world_" + gc.currentWorld + "_hs", score);
        }
        else
        {
            new_hs.SetActive(false);
        }

        // Post to Leaderboards
        gc.mh.SendMessage("submitScore", score);

        yield return new WaitForSeconds(0.3f);
        // Each reveal adds its bonus to gc.score, so the score label climbs in the same order as
        // the rows.
        go_endless_action_obj[0].SetActive(true);
        popGoScore(crates_bonus);

        yield return new WaitForSeconds(0.3f);
        go_endless_action_obj[1].SetActive(true);
        popGoScore(targets_bonus);

        yield return new WaitForSeconds(0.3f);
        go_endless_action_obj[2].SetActive(true);
        popGoScore(coins_bonus);

        yield return new WaitForSeconds(0.3f);
        go_endless_action_obj[3].SetActive(true);
        popGoScore(enemies_bonus);

        yield return new WaitForSeconds(0.3f);
        go_endless_action_obj[4].SetActive(true);
        popGoScore(stars_bonus);

        // Save Progress
        pg.saveProgress();

        yield return new WaitForSeconds(0.5f);

        // Show Video Ad
        if (om.adready == true && !cbs.ads_removed)
        {
            cbs.showVideoAd();
        }

        // Clean Memory
        gc.cleanMemory();

        yield return new WaitForSeconds(0.5f);

        // Stop Recording
        gc.hideEndlessBonusUI();
        if (om.allow_recording == true)
        {
            gc.mh.SendMessage("StopRecording", score);
        }

        if (gc.pg.time_played >= 1200 && PlayerPrefs.GetString("cb_rating_showed") == string.Empty)
        {
            gc.mh.SendMessage("rateGame");
            PlayerPrefs.SetString("cb_rating_showed", "popup_shown");
        }

        // Enable Hitarea
        yield return new WaitForSeconds(0.5f);
        nm.hitarea.SetActive(false);

        // Load Progress
        sm.getProgress();
    }

    public void popGoScore(int amount)
    {
        // The sound plays even for a zero bonus; only a positive amount changes gc.score and pops
        // the label.
        gc.sc.playSound(36);

        if (amount > 0)
        {
            gc.score += amount;
            go_endless_score_label.text = "" + gc.score.ToString("n0") + "";

            // Random.Range with int bounds excludes the upper bound, so this yields 0 or 1 and
            // picks each animation about half the time.
            if (UnityEngine.Random.Range(0, 2) == 1)
            {
                go_endless_score_anim.Play("pop1");
            }
            else
            {
                go_endless_score_anim.Play("pop2");
            }
        }
    }

    public void restartGame()
    {
        // Does nothing while nm.controls_blocked is set. From the pause menu the restart goes
        // through pm; otherwise the game UI is shown and gc restarts.
        if (nm.controls_blocked == false)
        {
            if (nm.currentMenu == "pause")
            {
                pm.restartFromPause();
            }
            else
            {
                StartCoroutine(nm.showGameUI());
                gc.restartGame();
            }
        }
    }

    // Hide Game Over Screen
    public IEnumerator hideGameOver()
    {
        // Clean Memory
        gc.cleanMemory();

        // Hide Share Btn
        if (cbSystemManager.platform == "mobile")
        {
            // On mobile the share button plays its hide animation; on other platforms it is
            // deactivated at once.
            nm.share_btn.GetComponent<Animator>().Play("hide", -1, 0);
        }
        else
        {
            nm.share_btn.SetActive(false);
        }

        // Enable Hitarea
        yield return new WaitForSeconds(0.5f);
        // The game UI is started only after the 0.5 s wait that ends with nm.hitarea deactivated.
        nm.hitarea.SetActive(false);

        // Show Game UI
        StartCoroutine(nm.showGameUI());
        yield return new WaitForSeconds(0.5f);
    }

    // Show Share Options
    public void showSharePopup()
    {
        // Only currentMenu "game_over" plays the normal share animations; any other menu plays the
        // "Failed" variants.
        if(nm.currentMenu == "game_over")
        {
            shareBtn.Play("showShare");
        }
        else
        {
            shareBtn.Play("showShareFailed");
        }
        
        // The show sound uses UI sound 0 and the hide sound uses 1.
        gc.sc.playUISound(0);
    }

    // Hide Share Options
    public void hideSharePopup()
    {
        if (nm.currentMenu == "game_over")
        {
            shareBtn.Play("hideShare");
        }
        else
        {
            shareBtn.Play("hideShareFailed");
        }

        gc.sc.playUISound(1);
    }
}
