using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The boss of a world's last level (lvl_id 28 hangar, 53 forest, 78 haunted house), in that world's scene.
/// A boss level is an endless run of three recycled floor segments (bossLevelController, a "bossMover" on
/// each), the boss 20 units ahead of the robot with three target doors (door_ID_0..2, one per lane) that the
/// robot shoots, a return mover (boss_return_ID) the boss lays behind itself after backing off, and the
/// pools it spawns from: obstacles, laser obstacles, crates, energy, stars, spikes, bullets and its own attacks.
/// </summary>
public static class bosses
{
	// The boss level() built, handed to the scene's levelContainer by build().
	static MonoBehaviour boss;

	public static void build(levelContainer lc, int world)
	{
		if (world == 1) lc.boss1 = (hangarBoss)boss;
		else if (world == 2) lc.boss2 = (forestBossController)boss;
		else lc.boss3 = (hhBoss)boss;
	}

	/// <summary>What a boss level (lvl_id 28, 53, 78) holds.</summary>
	public static void level(GameObject level, int id)
	{
		int nmb = id == 28 ? 1 : id == 53 ? 2 : 3;
		Transform lt = level.transform;
		GameObject b = scene.obj("boss_" + id, lt);
		b.transform.localPosition = new Vector3(0f, 0f, 20f);
		boss = nmb == 1 ? b.AddComponent<hangarBoss>() : nmb == 2 ? b.AddComponent<forestBossController>() : (MonoBehaviour)b.AddComponent<hhBoss>();

		bossLevelController stage = level.AddComponent<bossLevelController>();
		stage.currentWorld = nmb;
		stage.finishLevel = scene.obj("boss_finish_" + id, lt).transform;
		stage.backgrounds = new GameObject[3];
		stage.background_triggers = new BoxCollider[3];
		for (int i = 0; i < 3; i++)
		{
			stage.backgrounds[i] = scene.obj("boss_floor_" + id + "_" + i, lt);
			GameObject m = thing("boss_mover_" + id + "_" + i, stage.backgrounds[i].transform, "bossMover", 25f);
			bossLevelMover mover = m.AddComponent<bossLevelMover>();
			mover.id = i;
			mover.parent = stage;
			mover.boss_nmb = nmb;
			stage.background_triggers[i] = m.GetComponent<BoxCollider>();
		}
		GameObject back = thing("boss_return_" + id, lt, "bossMover", 0f);
		bossLevelMover returner = back.AddComponent<bossLevelMover>();
		returner.type = "move_back";
		returner.boss_nmb = nmb;
		returner.parent = stage;
		set(returner, "bm" + (nmb == 1 ? "" : nmb.ToString()), boss);
		back.GetComponent<BoxCollider>().enabled = false;

		var lanes = new Transform[3];
		var doors = new bossTarget[3];
		var doorPoints = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			lanes[i] = scene.obj("boss_lane_" + id + "_" + i, b.transform).transform;
			lanes[i].localPosition = new Vector3(2.5f * (i - 1), 0f, -2f);
			GameObject d = thing("door_" + id + "_" + i, b.transform, "bossTarget", 0f);
			d.transform.localPosition = new Vector3(2.5f * (i - 1), 1.5f, 0f);
			bossTarget door = d.AddComponent<bossTarget>();
			door.boss_nmb = nmb;
			set(door, "parent" + (nmb == 1 ? "" : nmb.ToString()), boss);
			door.anim = d.AddComponent<Animation>();
			door.hitMat = d.AddComponent<MeshRenderer>();
			door.hitMat.material = new Material(Shader.Find("Standard"));
			doors[i] = door;
			doorPoints[i] = d.transform;
		}
		int phases = nmb + 2;
		var explosions = new ParticleSystem[phases];
		var faseParticles = new GameObject[phases];
		for (int i = 0; i < phases; i++)
		{
			explosions[i] = scene.obj("boss_explosion_" + id + "_" + i, b.transform).AddComponent<ParticleSystem>();
			faseParticles[i] = scene.obj("boss_damage_" + id + "_" + i, b.transform);
		}
		GameObject[] stars = pool("boss_star_" + id, lt, 3, "star", star);
		for (int i = 0; i < 3; i++) stars[i].GetComponent<starInfo>().star_nmb = i + 1;
		var wiring = new Dictionary<string, object>
		{
			{ "parent", stage },
			{ "bossObject", scene.obj("boss_model_" + id, b.transform) },
			{ "obj_spawnpoints", lanes },
			{ "targetDoors", doors },
			{ "particleSpawnPoints", doorPoints },
			{ "moveForward_obj", back.transform },
			{ "moveForward_obj_trigger", back.GetComponent<BoxCollider>() },
			{ "tempTransform", scene.obj("boss_aim_" + id, lt).transform },
			{ "explosions", explosions },
			{ "faseParticles", faseParticles },
			{ "obstacles", pool("obstacle_" + id, lt, 30, "enemy", obstacle) },
			{ "moveObstacles", pool("laser_obstacle_" + id, lt, 8, "enemy", obstacle) },
			{ "pickups", pool("boss_energy_" + id, lt, 3, "energy", energy) },
			{ "crate_pickups", pool("boss_crate_" + id, lt, 6, "crate", crate) },
			{ "Stars", stars },
		};
		if (nmb == 1)
		{
			wiring["spikeObjects"] = pool("boss_tyre_" + id, lt, 6, "Untagged", tyre);
			wiring["bullets"] = pool("boss_bullet_" + id, lt, 4, "bullet", bullet);
		}
		else if (nmb == 2)
		{
			wiring["spikeObjects"] = pool("boss_spike_" + id, lt, 6, "bullet", bullet);
			wiring["spike_spawnpoints"] = lanes;
			wiring["stronk_spawnpoints"] = lanes;
			wiring["boomStammen"] = pool("boss_log_" + id, lt, 3, "enemy", log);
		}
		else
		{
			wiring["spinnen"] = pool("boss_spider_" + id, lt, 3, "spin", null);
			wiring["standBeelden"] = new GameObject[0];
			wiring["kogel"] = thing("boss_ball_" + id, b.transform, "enemy", -4f);
		}
		foreach (KeyValuePair<string, object> w in wiring) set(boss, w.Key, w.Value);
	}

	static void set(object owner, string field, object value) { owner.GetType().GetField(field).SetValue(owner, value); }

	// A solid or trigger object the robot or its shots meet, z units into its parent.
	static GameObject thing(string name, Transform parent, string tag, float z)
	{
		GameObject g = scene.obj(name, parent);
		g.tag = tag;
		g.transform.localPosition = new Vector3(0f, 0f, z);
		g.AddComponent<BoxCollider>();
		return g;
	}

	// count pooled objects, name_0 and on, inactive until the boss spawns them, each made by its kind.
	static GameObject[] pool(string name, Transform parent, int count, string tag, System.Action<GameObject> kind)
	{
		var objects = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			objects[i] = thing(name + "_" + i, parent, tag, -100f);
			kind?.Invoke(objects[i]);
			objects[i].SetActive(false);
		}
		return objects;
	}

	// What each kind of pooled object carries for the scripts that use it.
	static void obstacle(GameObject g) { g.AddComponent<animController>().animations = g.AddComponent<Animation>(); }

	static void log(GameObject g) { g.AddComponent<Animation>(); }

	static void energy(GameObject g)
	{
		energyInfo e = g.AddComponent<energyInfo>();
		e.trigger = g.GetComponent<BoxCollider>();
		e.energyAnim = g.AddComponent<Animation>();
		e.value = 0.25f;
	}

	static void star(GameObject g)
	{
		starInfo s = g.AddComponent<starInfo>();
		s.trigger = g.GetComponent<BoxCollider>();
		s.starAnim = g.AddComponent<Animation>();
	}

	static void crate(GameObject g)
	{
		crateInfo c = g.AddComponent<crateInfo>();
		c.trigger = g.GetComponent<BoxCollider>();
		c.crateAnim = g.AddComponent<Animation>();
	}

	static void bullet(GameObject g)
	{
		g.AddComponent<TrailRenderer>();
		g.AddComponent<enemyLaserController>().hitParticle = placeholders.blank("hit", g.transform);
	}

	// A spike tyre the hangar boss sneezes out: the tyre itself (named as the robot's shots know it) rolls inside.
	static void tyre(GameObject g)
	{
		spikeTyre s = g.AddComponent<spikeTyre>();
		s.rb = g.AddComponent<Rigidbody>();
		s.tyreObj = thing("spike_tyre", g.transform, "enemy", 0f);
		s.tyre = s.tyreObj.transform;
		s.tyreObj.AddComponent<tyreHealth>().parent = s;
	}
}
