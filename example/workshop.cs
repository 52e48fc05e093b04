using UnityEngine;

/// <summary>The robot workshop: the five robots, each with its parts and its pool of shots.</summary>
public static class workshop
{
	// The robots' model names (the game's texts and achievements name them so) and how many parts each is built from.
	public static readonly string[] models = { "CB-01", "TOY-42", "PGBT-3", "TNK-69", "MGBT-1404" };
	static readonly int[] parts = { 6, 6, 4, 6, 6 };

	// The five robots of the workshop; the first is the one every player has.
	public static void build(progressController pg)
	{
		pg.robots = new GameObject[scene.robotNames.Length];
		for (int i = 0; i < scene.robotNames.Length; i++)
		{
			robotInfo r = placeholders.blank(scene.robotNames[i], null).AddComponent<robotInfo>();
			r.robot_name = models[i];
			r.unlocked = i == 0;
			r.unlock_mission = 15 * i;
			r.unlock_price = "";
			// A full bar lasts about 40 s of running; each energy upgrade saves 5% of it.
			r.rb_energy_factor = 0.0004f;
			r.pieces_found = new int[parts[i]];
			r.pieces_models = new GameObject[parts[i]];
			r.piece_textures = new MeshRenderer[parts[i]];
			for (int p = 0; p < parts[i]; p++)
			{
				r.pieces_models[p] = placeholders.blank("part " + p, r.transform);
				r.piece_textures[p] = r.pieces_models[p].AddComponent<MeshRenderer>();
			}
			r.rb_bullets = new GameObject[robot.lasers];
			for (int b = 0; b < robot.lasers; b++)
			{
				laserController laser = placeholders.blank(scene.robotNames[i] + " laser " + b, r.transform).AddComponent<laserController>();
				laser.laserTransform = laser.transform;
				r.rb_bullets[b] = laser.gameObject;
			}
			pg.robots[i] = r.gameObject;
		}
		// What a level holds for the workshop and the recharge: a robot part to pick up (the toy's
		// part 1, the one the tutorial hands out again and again), and a checkpoint the robot is put
		// back at when it is recharged.
		part("robotPart", "toy", 1);
		placeholders.blank("safeZone", null).tag = "safeZone";
	}

	public static robotPartInfo part(string name, string robotName, int piece)
	{
		GameObject g = placeholders.blank(name, null);
		g.tag = "robotPart";
		robotPartInfo p = g.AddComponent<robotPartInfo>();
		p.robot = robotName;
		p.robot_piece = piece;
		p.partAnim = g.GetComponent<Animation>();
		p.trigger = g.GetComponent<Collider>();
		return p;
	}
}
