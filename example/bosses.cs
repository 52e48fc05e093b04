using UnityEngine;

/// <summary>The boss of a world's last level (lvl_id 28 hangar, 53 forest, 78 haunted house), in that world's scene.</summary>
public static class bosses
{
	public static void build(levelContainer lc, int world)
	{
	}

	/// <summary>What a boss level (lvl_id 28, 53, 78) holds.</summary>
	public static void level(GameObject level, int id)
	{
	}
}
