using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's robot: charController on the object that moves, with its strafe and look targets,
/// the camera rig that follows it and flies in over a level, the targets it runs to, the shots of
/// each robot and the score texts that pop up in play.
/// </summary>
public static class robot
{
	// The shots each robot has in its pool.
	public const int lasers = 8;
	// How far ahead of the robot its shots fly.
	const float range = 30f;

	public static void build(progressController pg)
	{
		GameObject r = placeholders.blank("char", null);
		r.tag = "Player";
		r.transform.position = new Vector3(0f, 1.2f, 0f);
		charController c = r.AddComponent<charController>();
		c.playerObject = r.transform;
		c.char_jump = r.GetComponent<Rigidbody>();
		c.playerStrafeObject = placeholders.blank("strafe", r.transform).transform;
		c.charJetPack = placeholders.blank("jetpack", c.playerStrafeObject).transform;
		c.midpoint = placeholders.blank("midpoint", c.playerStrafeObject).transform;
		c.lookTarget = placeholders.blank("look target", r.transform).transform;
		c.lookTarget.localPosition = new Vector3(0f, 0f, 10f);
		c.jetpack_limit = 3f;
		c.lasers = new GameObject[lasers];
		Transform shotTarget = placeholders.blank("shot target", c.playerStrafeObject).transform;
		shotTarget.localPosition = new Vector3(0f, 0f, range);
		foreach (GameObject rb in pg.robots)
		{
			foreach (GameObject shot in rb.GetComponent<robotInfo>().rb_bullets) shot.GetComponent<laserController>().x_target = shotTarget;
		}

		// Where the robot runs: it stands at the load target while a level loads, runs to the start
		// target in a world level (until the level's setTarget hands it the level's end) and to the
		// endless target in endless mode.
		c.load_target = scene.obj("load target", null).transform;
		c.startTarget = scene.obj("start target", null).transform;
		c.startTarget.position = new Vector3(0f, 1.2f, 1000f);
		c.startEndlessTarget = scene.obj("endless target", null).transform;
		c.startEndlessTarget.position = new Vector3(0f, 1.2f, 100000f);

		// The camera rig follows the robot in z; the camera mover in it flies from a level's end back
		// to the rig's start point before the run, carrying the camera.
		gameController gc = EngineHost.find("gc").GetComponent<gameController>();
		c.cameraObject = scene.obj("camera rig", null).transform;
		gc.cam_mover = scene.obj("cam mover", c.cameraObject).transform;
		gc.startPos = scene.obj("cam start", c.cameraObject).transform;
		EngineHost.find("Main Camera").transform.SetParent(gc.cam_mover, false);

		// The score texts that pop up where points are won.
		gc.floatingText = texts("floating text", 8);
	}

	static moveText[] texts(string name, int count)
	{
		var t = new moveText[count];
		for (int i = 0; i < count; i++)
		{
			t[i] = placeholders.blank(name + " " + i, null).AddComponent<moveText>();
			t[i].score_label = t[i].gameObject.AddComponent<Text>();
		}
		return t;
	}
}
