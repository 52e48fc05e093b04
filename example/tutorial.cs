using UnityEngine;

/// <summary>The tutorial of world 0, in the hangar scene: the tutController the levelContainer hands its levels to.</summary>
public static class tutorial
{
	public static void build(levelContainer lc)
	{
		lc.tut = lc.gameObject.AddComponent<tutController>();
	}
}
