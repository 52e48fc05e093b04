using UnityEngine;

/// <summary>The player's robot: charController on the object that moves, with its strafe and look targets.</summary>
public static class robot
{
	// The shots each robot has in its pool.
	public const int lasers = 8;

	public static void build()
	{
		GameObject r = placeholders.blank("char", null);
		r.tag = "Player";
		charController c = r.AddComponent<charController>();
		c.playerObject = r.transform;
		c.char_jump = r.GetComponent<Rigidbody>();
		c.playerStrafeObject = placeholders.blank("strafe", r.transform).transform;
		c.lookTarget = placeholders.blank("look target", r.transform).transform;
		c.lasers = new GameObject[lasers];
	}
}
