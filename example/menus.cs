using UnityEngine;
using UnityEngine.UI;

/// <summary>The menus of the main scene: the world cards on the world menu and each world's level cards.</summary>
public static class menus
{
	// The world cards on the world menu, and each world's level cards in its scrolling list.
	public static void build(navManager nm, levelLoader ll)
	{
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
			card.stars_needed = new[] { 0, 0, 50, 100 }[w];
			card.locked_content = placeholders.blank("locked", card.transform);
			card.unlocked_content = placeholders.blank("unlocked", card.transform);
			card.stars_needed_label = scene.text("stars needed", card.locked_content.transform, "").GetComponent<Text>();
			card.stars_needed_info = scene.text("stars needed info", card.locked_content.transform, "").GetComponent<Text>();
			ll.worldContainers[w] = card;

			GameObject list = placeholders.blank("levels of world " + w, nm.uiScreens[2].transform);
			list.SetActive(false);
			scrollMover mover = list.AddComponent<scrollMover>();
			mover.scroller = placeholders.blank("scroller", list.transform).AddComponent<ScrollRect>();
			mover.scroller.content = (RectTransform)list.transform;
			ll.levelContainers[w] = list;
			nm.world_level_containers[w] = (RectTransform)list.transform;
			int count = scene.firstLevel[w + 1] - scene.firstLevel[w];
			card.levels = new levelInfo[count];
			mover.btns = new GameObject[count];
			for (int i = 0; i < count; i++)
			{
				int id = scene.firstLevel[w] + i;
				levelInfo level = placeholders.blank("level " + id, list.transform).AddComponent<levelInfo>();
				level.lvl_id = id;
				level.level_nmb = i + 1;
				level.level_title = scene.worldTitles[w] + " " + (i + 1);
				level.firstLevel = i == 0;
				level.lastLevel = i == count - 1;
				level.parent = mover;
				level.coins_needed = i % 2 == 0 ? 10 + i : 0;
				level.targets_needed = i % 2 == 1 ? 5 + i : 0;
				level.crates_needed = i % 3 == 0 ? 3 : 0;
				level.enemies_needed = i % 3 == 1 ? 2 : 0;
				level.time_needed = 30 + i;
				level.goals = new[] { placeholders.blank("completed", level.transform), placeholders.blank("not completed", level.transform) };
				level.locked_content = placeholders.blank("locked", level.transform);
				level.unlocked_content = placeholders.blank("unlocked", level.transform);
				card.levels[i] = level;
				mover.btns[i] = level.gameObject;
				ll.levelInfoContainers[id] = level;
			}
		}
	}
}
