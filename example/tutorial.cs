using UnityEngine;

/// <summary>The tutorial of world 0, in the hangar scene: the tutController the levelContainer hands its levels to.</summary>
public static class tutorial
{
	public static void build(levelContainer lc)
	{
		lc.tut = lc.gameObject.AddComponent<tutController>();
	}

	/// <summary>What a tutorial level (lvl_id 0-3) holds.</summary>
	public static void level(GameObject level, int id)
	{
	}
}
