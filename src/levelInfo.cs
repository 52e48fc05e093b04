/*
 * Fills one entry of the level-select list from saved PlayerPrefs values, and starts the level or
 * shows an error if it is locked. loadLevelInfo reads the unlock flag, best score, stars and
 * completion flag keyed by lvl_id, then writes the goal labels and icons. unlockLevel saves the
 * flag that loadLevelInfo reads back. Selecting the entry tells the parent scrollMover which index
 * is current.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class levelInfo : MonoBehaviour, ISelectHandler {

    public bool locked = true;

    /// <summary>
    /// The displayed number; OnSelect also uses it to get the scroll index, as level_nmb minus one.
    /// </summary>
    public float level_nmb;

    public int lvl_id;

    public string level_title;

    public int level_stars;

    public int level_score;

    public int max_stars = 3;

    public GameObject stars_label;

    public Text level_nmb_txt;

    public Text level_stars_txt;

    public Text level_title_txt;

    public Text level_score_txt;

    /// <summary>
    /// Index 0 is shown for completed levels and index 1 for all others.
    /// </summary>
    public GameObject[] goals;

    /// <summary>
    /// Two parallel sets of three goal labels: indices 0 to 2 and 3 to 5 always receive the same
    /// text.
    /// </summary>
    public Text[] goals_labels;

    public int coins_needed;

    public int targets_needed;

    public int crates_needed;

    public int enemies_needed;

    public int time_needed;

    public Image[] goal_icons;

    public GameObject locked_content;

    public GameObject unlocked_content;

    public bool lastLevel;

    public bool firstLevel;

    public levelLoader ll;

    public progressController pg;

    public Image background;

    public bool levelCompleted;

    public scrollMover parent;

    private bool block_select;

    public void loadLevelInfo()
    {

        //Unlock first level
        int isUnlocked = PlayerPrefs.GetInt("rdr_lvl_locked_" + lvl_id);

        // A missing key reads as 0, so a level stays locked until unlockLevel saves 1, unless it
        // is marked firstLevel.
        if (isUnlocked == 1 || firstLevel)
        {
            unlocked_content.SetActive(true);
            locked_content.SetActive(false);
            locked = false;
        }
        else {
            locked = true;
            unlocked_content.SetActive(false);
            locked_content.SetActive(true);
        }

        level_nmb_txt.text = "" + level_nmb;

        level_title_txt.text = level_title;

        //Get score
        level_score = PlayerPrefs.GetInt("rdr_lvl_score_" + lvl_id);

        // The n0 format adds group separators and drops decimals, so 12345 shows as 12,345 under
        // an English culture.
        level_score_txt.text = "" + level_score.ToString("n0");

        //Get stars
        if (max_stars > 0)
        {

            level_stars = PlayerPrefs.GetInt("rdr_lvl_stars_" + lvl_id);

            level_stars_txt.text = (level_stars) + " / " + 3;

            stars_label.SetActive(true);

        }
        else {

            // A level whose max_stars is 0 or less shows no star count at all.
            stars_label.SetActive(false);

        }

        // Always 1, so both background colors are fully opaque.
        float light_mod = 1f;

        //Is level completed?
        if (PlayerPrefs.GetInt("rdr_lvl_completed_" + lvl_id) == 1)
        {
            goals[0].SetActive(true);
            goals[1].SetActive(false);
            levelCompleted = true;
        }
        else {
            goals[0].SetActive(false);
            goals[1].SetActive(true);
            levelCompleted = false;
        }

        //Coins and targets
        if (coins_needed > 0)
        {
            // Coins take priority over targets, and with neither one the first goal reads
            // FLAWLESS.
            goals_labels[0].text = "" + coins_needed;
            goals_labels[3].text = "" + coins_needed;

            goal_icons[0].sprite = gameController.ggc.nm.icon_sprites[0];
            goal_icons[2].sprite = gameController.ggc.nm.icon_sprites[0];
        }
        else if (targets_needed > 0)
        {
            goals_labels[0].text = "" + targets_needed;
            goals_labels[3].text = "" + targets_needed;

            goal_icons[0].sprite = gameController.ggc.nm.icon_sprites[1];
            goal_icons[2].sprite = gameController.ggc.nm.icon_sprites[1];
        }
        else
        {
            goals_labels[0].text = "FLAWLESS";
            goals_labels[3].text = "FLAWLESS";
        }

        // Level 25 always shows FLAWLESS for the first goal, which overrides any coin or target
        // count set above.
        if (level_nmb == 25)
        {
            goals_labels[0].text = "FLAWLESS";
            goals_labels[3].text = "FLAWLESS";
        }

        //Time
        goals_labels[1].text = "" + gameController.ggc.FormatTimeSeconds(time_needed);
        goals_labels[4].text = "" + gameController.ggc.FormatTimeSeconds(time_needed);

        //Crates and enemies
        if (crates_needed > 0)
        {
            // The third goal uses the same priority order: crates before enemies.
            goals_labels[2].text = "" + crates_needed;
            goals_labels[5].text = "" + crates_needed;

            goal_icons[1].sprite = gameController.ggc.nm.icon_sprites[2];
            goal_icons[3].sprite = gameController.ggc.nm.icon_sprites[2];
        }
        else if(enemies_needed > 0)
        {
            goals_labels[2].text = "" + enemies_needed;
            goals_labels[5].text = "" + enemies_needed;

            goal_icons[1].sprite = gameController.ggc.nm.icon_sprites[3];
            goal_icons[3].sprite = gameController.ggc.nm.icon_sprites[3];
        }

        // This check stands apart from the chain above, but it only matches when neither branch
        // above set a count.
        if (crates_needed <= 0 && enemies_needed <= 0)
        {
            goals_labels[2].text = "FLAWLESS";
            goals_labels[5].text = "FLAWLESS";
        }

        if (!locked)
        {
            // Unlocked entries get a lighter grey background than locked ones.
            background.color = new Color(0.35f, 0.35f, 0.35f, light_mod);
        }
        else {
            background.color = new Color(0.17f, 0.17f, 0.17f, light_mod);
        }

        

    }

    public void unlockLevel() {

        unlocked_content.SetActive(true);
        locked_content.SetActive(false);
        locked = false;

        // Saves the flag that loadLevelInfo reads, so the unlock lasts across sessions.
        PlayerPrefs.SetInt("rdr_lvl_locked_" + lvl_id, 1);

    }

    public void playLevel() {

        if (!locked)
        {

            ll.setupLevel(lvl_id, lastLevel);

        }
        else {

            pg.showErrorPopup("YOU HAVEN'T UNLOCKED THIS LEVEL YET.\nCOMPLETE THE PREVIOUS LEVEL TO UNLOCK IT!");

        }

    }

    public void OnSelect(BaseEventData data)
    {

        parent.last_scroll = parent.scroll_index;

        // Turns the one-based level number into a zero-based index, so level 3 gives 2; the
        // previous index was kept in last_scroll just before.
        parent.scroll_index = ((int)level_nmb)-1;

        // The list only scrolls to the entry when a controller is attached; otherwise only the
        // indices change.
        if (cbSystemManager.controller_attached) {

            parent.moveScrollPosition((int)level_nmb - 1);

        }

    }

}
