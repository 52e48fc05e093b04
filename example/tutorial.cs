using UnityEngine;

/// <summary>
/// The tutorial of world 0, in the hangar scene: the tutController the levelContainer hands its levels to,
/// and its six steps. Level 0 holds steps 1 to 3, levels 1, 2 and 3 hold steps 4, 5 and 6 (levelContainer.loadLevel).
/// Each step's container holds a help zone (tutHelp), a target the robot runs through (tag tutTarget) and
/// the step's finish (tag tutFinish): tut_help_N, tut_target_N, tut_finish_N.
/// </summary>
public static class tutorial
{
	// The step containers level() built, by step number, handed to the tutController by build().
	static GameObject[] steps = new GameObject[7];
	static GameObject[] targets = new GameObject[7];

	public static void build(levelContainer lc)
	{
		tutController tut = lc.gameObject.AddComponent<tutController>();
		lc.tut = tut;
		tut.step1_container = steps[1];
		tut.step2_container = steps[2];
		tut.step3_container = steps[3];
		tut.step4_container = steps[4];
		tut.step5_container = steps[5];
		tut.step6_container = steps[6];
		tut.step1_targets = new[] { targets[1] };
		tut.step2_targets = new[] { targets[2] };
		tut.step3_targets = new[] { targets[3] };
		tut.step4_targets = new[] { targets[4] };
		tut.step6_targets = new[] { targets[6] };
		// The robot counts its tutorial targets on the tutController of the loaded hangar scene.
		EngineHost.find("char").GetComponent<charController>().tut = tut;
	}

	/// <summary>What a tutorial level (lvl_id 0-3) holds: its steps, each 40 units long, and three stars.</summary>
	public static void level(GameObject level, int id)
	{
		int first = id == 0 ? 1 : id + 3, last = id == 0 ? 3 : id + 3;
		GameObject finish = null;
		for (int s = first; s <= last; s++)
		{
			GameObject step = scene.obj("tut_step_" + s, level.transform);
			steps[s] = step;
			zone("tut_help_" + s, step, 8f, "Untagged").AddComponent<tutHelp>();
			targets[s] = zone("tut_target_" + s, step, 20f, "tutTarget");
			finish = zone("tut_finish_" + s, step, 40f, "tutFinish");
		}
		// Its three stars stand in the last step, the one the level's game over counts.
		levels.stars(steps[last].transform, 10f);
		levelController lvl = level.GetComponent<levelController>();
		lvl.endTarget = finish.transform;
		lvl.finish_pos = 40f;
	}

	// A trigger the robot runs through, z units into the step.
	static GameObject zone(string name, GameObject step, float z, string tag)
	{
		GameObject g = scene.obj(name, step.transform);
		g.tag = tag;
		g.transform.localPosition = new Vector3(0f, 1f, z);
		g.AddComponent<BoxCollider>();
		return g;
	}
}
