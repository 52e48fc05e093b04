/*
 * Builds the main scene's world and level menus in code, then places the managers' menu texts and
 * panels under the screens and popups that show them. build makes a world card under screen 1 for
 * each of the four worlds, and a hidden scrolling list of level cards under screen 2. The same
 * objects are stored in the levelLoader and navManager arrays. layout finds the managers by their
 * object names and makes hidden popups and panels. It hands named fields to placeholders.under,
 * then copies the shared references to the PC menu controller. layout reads ll's containers, so
 * build must run first.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The menus of the main scene: the world cards on the world menu and each world's level cards.</summary>
public static class menus
{
	// The world cards on the world menu, and each world's level cards in its scrolling list.
	public static void build(navManager nm, levelLoader ll)
	{
		// The four worlds match scene.worldTitles and the five bounds in scene.firstLevel.
		// levelInfoContainers is sized firstLevel[4] = 79, one slot for each level id from 0 to
		// 78.
		ll.worldContainers = new worldInfo[4];
		ll.levelContainers = new GameObject[4];
		ll.levelInfoContainers = new levelInfo[scene.firstLevel[4]];
		nm.world_level_containers = new RectTransform[4];
		for (int w = 0; w < 4; w++)
		{
			worldInfo card = placeholders.blank("world " + w, nm.uiScreens[1].transform).AddComponent<worldInfo>();
			card.world_nmb = w;
			card.world_title = scene.worldTitles[w];
			card.firstWorld = w == 0;
			card.lastWorld = w == 3;
			// Worlds 0 and 1 need no stars, world 2 needs 50 and world 3 needs 100.
			card.stars_needed = new[] { 0, 0, 50, 100 }[w];
			card.locked_content = placeholders.blank("locked", card.transform);
			card.unlocked_content = placeholders.blank("unlocked", card.transform);
			card.stars_needed_label = scene.text("stars needed", card.locked_content.transform, "").GetComponent<Text>();
			card.stars_needed_info = scene.text("stars needed info", card.locked_content.transform, "").GetComponent<Text>();
			ll.worldContainers[w] = card;

			GameObject list = placeholders.blank("levels of world " + w, nm.uiScreens[2].transform);
			// Each world's list starts inactive, so screen 2 shows none until one is turned on.
			list.SetActive(false);
			scrollMover mover = list.AddComponent<scrollMover>();
			mover.scroller = placeholders.blank("scroller", list.transform).AddComponent<ScrollRect>();
			// The scroll rect's content is the list itself, which parents the level cards.
			mover.scroller.content = (RectTransform)list.transform;
			ll.levelContainers[w] = list;
			nm.world_level_containers[w] = (RectTransform)list.transform;
			// For example, world 1 has firstLevel[2] - firstLevel[1] = 29 - 4 = 25 levels, ids 4
			// to 28.
			int count = scene.firstLevel[w + 1] - scene.firstLevel[w];
			card.levels = new levelInfo[count];
			mover.btns = new GameObject[count];
			for (int i = 0; i < count; i++)
			{
				// id counts across all worlds and indexes levelInfoContainers, while level_nmb
				// starts again at 1 in each world.
				int id = scene.firstLevel[w] + i;
				levelInfo level = placeholders.blank("level " + id, list.transform).AddComponent<levelInfo>();
				level.lvl_id = id;
				level.level_nmb = i + 1;
				level.level_title = scene.worldTitles[w] + " " + (i + 1);
				level.firstLevel = i == 0;
				level.lastLevel = i == count - 1;
				level.parent = mover;
				// Goals vary with the index. For i = 3 the card asks for 0 coins (odd i), 8
				// targets, 3 crates (3 % 3 == 0) and 0 enemies, with a time of 33.
				level.coins_needed = i % 2 == 0 ? 10 + i : 0;
				level.targets_needed = i % 2 == 1 ? 5 + i : 0;
				level.crates_needed = i % 3 == 0 ? 3 : 0;
				level.enemies_needed = i % 3 == 1 ? 2 : 0;
				// The tutorial's levels hold no coins, targets, crates or enemies (tutorial.cs): its cards ask for none.
				if (w == 0) level.coins_needed = level.targets_needed = level.crates_needed = level.enemies_needed = 0;
				level.time_needed = 30 + i;
				level.goals = new[] { placeholders.blank("completed", level.transform), placeholders.blank("not completed", level.transform) };
				level.locked_content = placeholders.blank("locked", level.transform);
				level.unlocked_content = placeholders.blank("unlocked", level.transform);
				card.levels[i] = level;
				mover.btns[i] = level.gameObject;
				// Each level card is reachable three ways: the world card's levels, the mover's
				// btns, and levelInfoContainers by global id.
				ll.levelInfoContainers[id] = level;
			}
		}
	}

	// Where the managers' texts and panels sit in the editor's scene: under the screen or popup that
	// shows them, so that `show` lists what is on screen (placeholders.fill leaves the rest on their
	// owner). Popups and panels start hidden, as the scene has them.
	public static void layout(GameObject ui)
	{
		navManager nm = ui.GetComponent<navManager>();
		// The managers are found by the object names scene.build gave them, so renaming those
		// objects breaks these lookups.
		progressController pg = EngineHost.find("pg").GetComponent<progressController>();
		GameObject[] s = nm.uiScreens;
		nm.header = hidden("header", ui);
		nm.home_popup = hidden("home popup", ui);
		// Statistics and missions are children of the home popup, so they show and hide with it.
		nm.stats_info = hidden("statistics", nm.home_popup);
		nm.missions_info = hidden("missions", nm.home_popup);
		nm.missions_block = hidden("missions block", ui);
		// Index 0 is the mobile home layout and 1 the PC one; each gets its own completion label
		// below.
		nm.home_containers = new[] { placeholders.blank("home mobile", s[0].transform), placeholders.blank("home pc", s[0].transform) };
		pg.unlockPopups = new GameObject[8];
		// Only popups 2, 4, 5 and 6 get fields placed under them here.
		for (int i = 0; i < pg.unlockPopups.Length; i++) pg.unlockPopups[i] = hidden("popup " + i, ui);
		pg.mission_object = hidden("mission", ui);
		pg.mission_status = placeholders.blank("mission counter", pg.mission_object.transform);
		pg.status_object = hidden("mission status", ui);
		pg.mission_complete_object = hidden("mission complete", ui);
		nm.go_info = hidden("game over info", ui);
		nm.gameUI = placeholders.blank("game ui", ui.transform).GetComponent<Animator>();
		nm.gameUI.Play("hidden");

		// Each under call replaces the listed fields with new placeholders parented to the given
		// object, so placeholders.fill, which only fills null fields, keeps them.
		placeholders.under(nm.header, nm, "header_title", "header_subtitle", "global_stars", "global_coins", "world_stars", "world_stars_sub");
		placeholders.under(nm.home_containers[0], EngineHost.find("sm").GetComponent<statsManager>(), "wm_completion_mobile_label");
		placeholders.under(nm.home_containers[1], EngineHost.find("sm").GetComponent<statsManager>(), "wm_completion_label", "endless_score");
		placeholders.under(s[0], pg, "coins_earned_home");
		placeholders.under(nm.stats_info, pg, "stats_left", "stats_right", "stats_completion", "robots_unlocked_label", "progressTexts", "stats_mission_title", "stats_mission_desc", "stats_mission_reward", "stats_mission_completion");
		placeholders.under(nm.missions_info, pg, "missions_label");
		placeholders.under(nm.missions_block, pg, "go_mission_title", "go_mission_desc", "go_mission_status", "go_mission_reward");
		placeholders.under(pg.mission_object, pg, "mission_label");
		placeholders.under(pg.mission_status, pg, "mission_status_label");
		placeholders.under(pg.status_object, pg, "status_label");
		placeholders.under(pg.mission_complete_object, pg, "mission_complete_label");
		placeholders.under(pg.unlockPopups[2], EngineHost.find("mh").GetComponent<Purchaser>(), "price_labels");
		placeholders.under(pg.unlockPopups[4], pg, "unlock_title", "unlock_subtext");
		placeholders.under(pg.unlockPopups[5], pg, "error_text");
		placeholders.under(pg.unlockPopups[6], pg, "mp_title", "mp_message");
		// Screen 4 is the game over screen and screen 6 the failed-and-pause screen, which also
		// holds the pause tips.
		placeholders.under(s[4], EngineHost.find("go").GetComponent<goManager>(), "go_title");
		placeholders.under(s[6], EngineHost.find("go").GetComponent<goManager>(), "go_title_failed");
		placeholders.under(s[6], EngineHost.find("gc").GetComponent<gameController>(), "pausetips");
		placeholders.under(s[4], EngineHost.find("go").GetComponent<goManager>(), "go_stats_labels", "go_stats_values", "go_goals_coins", "go_goals_targets", "go_goals_crates", "go_goals_completion", "go_goals_failed");
		placeholders.under(nm.go_info, pg, "coins_earned");
		placeholders.under(nm.gameUI.gameObject, EngineHost.find("gc").GetComponent<gameController>(), "scoreText", "timerText", "ui_goals_labels", "meters_label");

		// The PC menu controller drives the same screens, header and cards.
		uiControllerPC pc = EngineHost.find("uipc").GetComponent<uiControllerPC>();
		// The assignments copy references, so they must come after the header fields are set
		// above. If nm's fields are replaced later, pc keeps the old objects.
		levelLoader ll = EngineHost.find("ll").GetComponent<levelLoader>();
		pc.uiScreens = s;
		pc.header = nm.header;
		pc.header_title = nm.header_title;
		pc.header_subtitle = nm.header_subtitle;
		pc.global_stars = nm.global_stars;
		pc.global_coins = nm.global_coins;
		pc.world_stars = nm.world_stars;
		pc.world_stars_sub = nm.world_stars_sub;
		pc.worldContainers = ll.worldContainers;
		pc.levelContainers = ll.levelContainers;
		pc.levelInfoContainers = ll.levelInfoContainers;
		pc.level_scroll_containers = nm.world_level_containers;
	}

	/// <summary>
	/// Makes a placeholder under parent and deactivates it, so the popup or panel starts hidden.
	/// </summary>
	static GameObject hidden(string name, GameObject parent)
	{
		GameObject g = placeholders.blank(name, parent.transform);
		g.SetActive(false);
		return g;
	}
}
