using UnityEngine;

/// <summary>What a world level holds (every level but the tutorial's and the bosses'): its pickups, obstacles and finish.</summary>
public static class levels
{
	public static void content(GameObject level, int id)
	{
	}
}
