using UnityEngine;

/// <summary>The robot workshop: the five robots, each with its pool of shots.</summary>
public static class workshop
{
	// The five robots of the workshop; the first is the one every player has.
	public static void build(progressController pg)
	{
		pg.robots = new GameObject[scene.robotNames.Length];
		for (int i = 0; i < scene.robotNames.Length; i++)
		{
			robotInfo r = placeholders.blank(scene.robotNames[i], null).AddComponent<robotInfo>();
			r.robot_name = scene.robotNames[i];
			r.unlocked = i == 0;
			r.unlock_mission = 15 * i;
			r.unlock_price = "";
			// A full bar lasts about 40 s of running; each energy upgrade saves 5% of it.
			r.rb_energy_factor = 0.0004f;
			r.pieces_found = new int[6];
			r.rb_bullets = new GameObject[robot.lasers];
			for (int b = 0; b < robot.lasers; b++)
			{
				laserController laser = placeholders.blank(scene.robotNames[i] + " laser " + b, r.transform).AddComponent<laserController>();
				laser.laserTransform = laser.transform;
				r.rb_bullets[b] = laser.gameObject;
			}
			pg.robots[i] = r.gameObject;
		}
	}
}
