using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The hundred missions, in their plainest working form: each mission index is checked by the game
/// for one kind of goal (gameController's mission hooks), so its label and goal follow that kind.
/// A goal of 0 means a single run decides it.
/// </summary>
public static class missions
{
	static readonly Dictionary<string, int[]> kinds = new Dictionary<string, int[]>
	{
		{ "DESTROY {0} CRATES", new[] { 1, 11, 17, 23, 29, 36, 44, 50, 57, 63, 70, 77, 85, 92, 97 } },
		{ "DESTROY {0} TARGETS", new[] { 5, 15, 22, 31, 37, 47, 55, 60, 67, 72, 82, 90, 98 } },
		{ "FINISH A LEVEL WITH {0}% ACCURACY", new[] { 6, 13, 26, 34, 42, 73, 78 } },
		{ "FINISH A LEVEL WITH {0}% ENERGY LEFT", new[] { 8, 16, 20, 28, 38, 76 } },
		{ "RUN {0} METERS IN ENDLESS MODE", new[] { 9, 18, 32, 43, 46 } },
		{ "COLLECT {0} COINS", new[] { 12, 21, 27, 33, 41, 48, 53, 59, 66, 71, 81, 87, 95 } },
		{ "RUN {0} METERS IN ENDLESS MODE WITHOUT DAMAGE", new[] { 14, 24, 35, 39, 49, 54, 61, 69, 75, 79, 83, 88, 94, 99 } },
		{ "DESTROY {0} ENEMIES", new[] { 19, 25, 30, 52, 64, 74, 86, 93 } },
		{ "DESTROY {0} MOLES", new[] { 40, 68 } },
		{ "DESTROY {0} WORMS", new[] { 45 } },
		{ "DESTROY {0} BATS", new[] { 51, 58, 65, 84, 89 } },
		{ "DESTROY {0} SPIDERS", new[] { 56, 62 } },
		{ "DESTROY {0} GHOSTS", new[] { 80, 91, 96 } },
	};

	static readonly string[] single = { "COMPLETE THE TUTORIAL", "", "COLLECT ALL COINS IN A LEVEL", "FINISH A LEVEL FLAWLESS", "GET 3 STARS IN A LEVEL", "", "", "DESTROY ALL CRATES IN A LEVEL", "", "", "DESTROY ALL TARGETS IN A LEVEL" };

	// The missions whose count starts again when the robot is hit (pg.resetMissionStatus).
	static readonly int[] unhurt = { 27, 36, 37, 41, 50, 52, 53, 55, 57, 59, 60, 63, 64, 65, 66, 67, 70, 71, 72, 74, 77, 81, 82, 84, 85, 86, 87, 89, 90, 92, 93, 95, 96, 97, 98 };

	public static void build(progressController pg)
	{
		pg.mission_labels = new string[100];
		pg.mission_progress = new int[100];
		for (int i = 0; i < single.Length; i++) pg.mission_labels[i] = single[i];
		foreach (KeyValuePair<string, int[]> kind in kinds)
		{
			for (int n = 0; n < kind.Value.Length; n++)
			{
				int i = kind.Value[n];
				int goal = kind.Key.Contains("%") ? 50 + 5 * n : kind.Key.Contains("METERS") ? 250 * (n + 1) : 5 * (n + 1);
				pg.mission_labels[i] = string.Format(kind.Key, goal);
				pg.mission_progress[i] = goal;
			}
		}
		foreach (int i in unhurt) pg.mission_labels[i] += " WITHOUT GETTING HIT";
		list(pg, EngineHost.find("ui").GetComponent<navManager>().missions_info);
	}

	// The missions popup's list: its first item, and the prefab createMissionUI makes the others from.
	static void list(progressController pg, GameObject popup)
	{
		pg.missionContainer = (RectTransform)placeholders.blank("mission list", popup.transform).transform;
		pg.missionItemPrefab = item(null).gameObject;
		EngineHost.makePrefab(pg.missionItemPrefab);
		pg.missionItems = new missionItem[pg.mission_progress.Length];
		pg.missionItems[0] = item(pg.missionContainer);
	}

	static missionItem item(Transform parent)
	{
		missionItem m = placeholders.blank("mission item", parent).AddComponent<missionItem>();
		m.mission_nmb = scene.text("number", m.transform, "").GetComponent<Text>();
		m.mission_title = scene.text("title", m.transform, "").GetComponent<Text>();
		m.mission_anim = m.GetComponent<Animator>();
		m.trans = (RectTransform)m.transform;
		return m;
	}
}
