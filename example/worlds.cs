using UnityEngine;

/// <summary>
/// The world scenes that gameController loads: the hangar scene holds the tutorial and the hangar
/// (worlds 0 and 1), the forest and the haunted house each have their own; each has a levelContainer
/// with a level object per level, its boss, and the tutorial, and the finish block that each level
/// moves to its finish.
/// </summary>
public static class worlds
{
	public static void register()
	{
		EngineHost.registerScene("cb_world_hangar", () => build("cb_world_hangar", 0, 1));
		EngineHost.registerScene("cb_world_forest", () => build("cb_world_forest", 2, 2));
		EngineHost.registerScene("cb_world_haunted_house", () => build("cb_world_haunted_house", 3, 3));
	}

	static void build(string name, int firstWorld, int lastWorld)
	{
		GameObject root = placeholders.blank(name, null);
		levelContainer lc = root.AddComponent<levelContainer>();
		GameObject finish = scene.obj("finish", root.transform);
		finish.tag = "Finish";
		finish.AddComponent<BoxCollider>();
		lc.finishBlock = finish.transform;
		lc.worldContainers = new GameObject[lastWorld - firstWorld + 1];
		for (int w = firstWorld; w <= lastWorld; w++)
		{
			lc.worldContainers[w - firstWorld] = placeholders.blank(scene.worldTitles[w] + " levels", root.transform);
		}
		int first = scene.firstLevel[firstWorld], count = scene.firstLevel[lastWorld + 1] - first;
		lc.levelContainer_obj = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			GameObject level = placeholders.blank("level " + (first + i), lc.worldContainers[firstWorld < 2 && first + i >= 4 ? 1 : 0].transform);
			level.AddComponent<levelController>();
			int id = first + i;
			if (id < 4) tutorial.level(level, id);
			else if (id == 28 || id == 53 || id == 78) bosses.level(level, id);
			else levels.content(level, id);
			level.SetActive(false);
			lc.levelContainer_obj[i] = level;
		}
		if (firstWorld == 0) tutorial.build(lc);
		bosses.build(lc, lastWorld);
		placeholders.fill();
	}
}
