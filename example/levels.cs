using UnityEngine;

/// <summary>
/// What a world level holds (every level but the tutorial's and the bosses'): what its level card's
/// goals ask for (coins, crates, targets and enemies, in the groups levelController.resetLevel
/// counts), three stars, an energy pickup, a pit, the setTarget that hands the robot the level's end;
/// the finish is the world's levelContainer.finishBlock. The second level of each world also
/// carries that world's obstacles. Objects are named for `touch` and `hit` ("coin 1", "crate 2").
/// </summary>
public static class levels
{
	public static void content(GameObject level, int id)
	{
		levelInfo card = EngineHost.find("ll").GetComponent<levelLoader>().levelInfoContainers[id];
		levelController lc = level.GetComponent<levelController>();
		Transform l = level.transform;
		lc.endTarget = scene.obj("level end", l).transform;
		lc.endTarget.localPosition = new Vector3(0f, 0f, lc.finish_pos + 10f);
		thing("set target", l, "setTarget", 1f).AddComponent<setTarget>().endTarget = lc.endTarget;

		// Coins stay within the distance at which coinInfo shows a coin at full strength, with the
		// performance setting off too (34 ahead).
		Transform coins = scene.obj("Coins", l).transform;
		for (int i = 1; i <= card.coins_needed; i++) coin(coins, "coin " + i, 4f + 28f * i / card.coins_needed);
		Transform crates = scene.obj("Crates", l).transform;
		for (int i = 1; i <= card.crates_needed; i++) crate(crates, "crate " + i, 10f + 10f * i);
		Transform targets = scene.obj("Targets", l).transform;
		for (int r = 0; r < (card.targets_needed + 6) / 7; r++) targetRig(targets, r, 30f + 10f * r);
		Transform enemies = scene.obj("Enemies", l).transform;
		for (int i = 1; i <= card.enemies_needed; i++) bat(enemies, "bat " + i, 30f + 10f * i);
		stars(l, 20f);
		GameObject e = thing("energy 1", l, "energy", 35f);
		energyInfo energy = e.AddComponent<energyInfo>();
		energy.value = 0.25f;
		energy.trigger = e.GetComponent<Collider>();
		energy.energyAnim = e.GetComponent<Animation>();
		thing("pit", l, "death", 45f);
		if (id == 5) hangar(scene.obj("Obstacles", l).transform);
		if (id == 30) forest(scene.obj("Obstacles", l).transform);
		if (id == 55) hauntedHouse(scene.obj("Obstacles", l).transform);
	}

	/// <summary>The level's three stars, spacing apart along the track (the tutorial's levels hold them too).</summary>
	public static void stars(Transform l, float spacing)
	{
		for (int i = 1; i <= 3; i++)
		{
			GameObject g = thing("star " + i, l, "star", spacing * i);
			starInfo s = g.AddComponent<starInfo>();
			s.star_nmb = i;
			s.trigger = g.GetComponent<Collider>();
			s.starAnim = g.GetComponent<Animation>();
		}
	}

	// A level object z along the track, with its tag, the one collider physics reports for it and
	// the parts its script plays, which the builders below hand it back.
	static GameObject thing(string name, Transform parent, string tag, float z)
	{
		GameObject g = scene.obj(name, parent);
		g.tag = tag;
		g.transform.localPosition = new Vector3(0f, 0f, z);
		g.AddComponent<BoxCollider>();
		g.AddComponent<Animation>();
		g.AddComponent<Animator>();
		g.AddComponent<ParticleSystem>();
		return g;
	}

	static void coin(Transform parent, string name, float z)
	{
		GameObject g = thing(name, parent, "coin", z);
		coinInfo c = g.AddComponent<coinInfo>();
		c.trigger = g.GetComponent<Collider>();
		c.coinAnim = c.anim = g.GetComponent<Animation>();
		c.emit = g.GetComponent<ParticleSystem>();
		c.c = new[] { g.AddComponent<SpriteRenderer>(), g.AddComponent<SpriteRenderer>() };
		c.cRot = new Transform[0];
		c.orb = scene.obj(name + " orb", g.transform);
		c.active_time = 1f;
		// A coin in a level rests where it is placed; an inactive one rises (coinInfo.Update).
		c.active = true;
	}

	static void crate(Transform parent, string name, float z)
	{
		GameObject g = thing(name, parent, "crate", z);
		crateInfo c = g.AddComponent<crateInfo>();
		c.trigger = g.GetComponent<Collider>();
		c.crateAnim = g.GetComponent<Animation>();
		c.crate_hit = g.GetComponent<Animator>();
		c.smoke = g.GetComponent<ParticleSystem>();
	}

	// A row of seven targets that swings in and out; each counts 7 for levelController.
	static void targetRig(Transform parent, int r, float z)
	{
		GameObject g = thing("targets " + (r + 1), parent, "Untagged", z);
		targetController tc = g.AddComponent<targetController>();
		tc.anim = g.GetComponent<Animation>();
		tc.targets = new targetCol[7];
		for (int i = 0; i < 7; i++)
		{
			GameObject t = thing("target " + (7 * r + i + 1), g.transform, "target", 0f);
			t.transform.localPosition = new Vector3(i - 3f, 2f, 0f);
			tc.targets[i] = t.AddComponent<targetCol>();
			tc.targets[i].col = t.GetComponent<BoxCollider>();
			tc.targets[i].anim = t.GetComponent<Animation>();
			tc.targets[i].objects = new[] { scene.obj(t.name + " board", t.transform), scene.obj(t.name + " broken", t.transform) };
		}
	}

	static void bat(Transform parent, string name, float z)
	{
		GameObject g = thing(name, parent, "bat", z);
		batHit b = g.AddComponent<batHit>();
		b.col = g.GetComponent<Collider>();
		b.bat_hit = g.GetComponent<Animator>();
		b.bat_obj = scene.obj(name + " wings", g.transform);
	}

	// The hangar's obstacles: a door with its switches, a turret, a ufo, a cannon, a spike tyre, a
	// spider, a vase, a statue, a plank, a swinging target with a pickup and the trigger pads.
	static void hangar(Transform o)
	{
		switchInfo si = thing("door", o, "Untagged", 12f).AddComponent<switchInfo>();
		si.switches = new SpriteRenderer[3];
		si.switchAnim = new Animator[3];
		si.triggers = new Collider[3];
		foreach (switchCollider sc in switches(si.transform, "switch", si.switches, si.switchAnim, si.triggers)) sc.controller = si;
		si.container = thing("door block", si.transform, "forbidden", 0f);
		si.spikes = new[] { si.container.GetComponent<Animation>() };
		si.smoke = new[] { si.GetComponent<ParticleSystem>(), si.container.GetComponent<ParticleSystem>() };

		turretController tc = thing("turret", o, "Untagged", 40f).AddComponent<turretController>();
		tc.targets = marks(tc.transform, 3);
		tc.lasers = shots(tc.transform, "turret laser ", 2);
		thing("TurretBody", tc.transform, "enemy", 0f).AddComponent<turretCollider>().parent = tc;
		thing("turret switch", o, "turret_switch", 30f).AddComponent<turretSwitch>().parent = tc;

		ufoController uc = thing("ufo", o, "Untagged", 50f).AddComponent<ufoController>();
		uc.targets = marks(uc.transform, 3);
		uc.lasers = shots(uc.transform, "ufo laser ", 3);
		thing("flying_pickup", uc.transform, "enemy", 0f).AddComponent<ufoCollider>().parent = uc;
		thing("ufo switch", o, "ufo_switch", 42f).AddComponent<ufoSwitch>().parent = uc;

		kanon k = thing("kanon", o, "Untagged", 65f).AddComponent<kanon>();
		k.kogels = new GameObject[2];
		k.ballen = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			k.kogels[i] = thing("Kogel", k.transform, "enemy", 0f);
			k.kogels[i].AddComponent<kanonsKogel>();
			k.ballen[i] = scene.obj("ball " + i, k.kogels[i].transform);
		}
		turretSwitch on = thing("kanon switch", o, "turret_switch", 55f).AddComponent<turretSwitch>();
		on.type = "activate_k";
		on.parentk = k;
		turretSwitch off = thing("kanon stop", o, "turret_switch", 68f).AddComponent<turretSwitch>();
		off.type = "stop_k";
		off.parentk = k;
		k.trigger = new[] { on.GetComponent<Collider>(), off.GetComponent<Collider>() };

		spikeTyre st = thing("tyre trigger", o, "tyre_trigger", 22f).AddComponent<spikeTyre>();
		GameObject tyre = thing("spike_tyre", st.transform, "enemy", 12f);
		tyre.AddComponent<tyreHealth>().parent = st;
		st.tyreObj = tyre;
		st.tyre = tyre.transform;
		st.rb = tyre.AddComponent<Rigidbody>();

		GameObject spider = thing("spider", o, "spin", 26f);
		spider.AddComponent<spinHit>().parent = spider.AddComponent<spinInfo>();
		GameObject vaas = scene.obj("vaas 1", o);
		vaas.tag = "vaas";
		vaas.transform.localPosition = new Vector3(1f, 0f, 28f);
		vaas.AddComponent<vaasInfo>().trigger = vaas.AddComponent<CapsuleCollider>();
		thing("statue", o, "Untagged", 33f).AddComponent<standbeeldInfo>();
		thing("plank", o, "plank", 58f).AddComponent<plankController>();

		targetTrigger tt = thing("swinging target", o, "Untagged", 38f).AddComponent<targetTrigger>();
		GameObject board = thing("targetTrigger", tt.transform, "target", 0f);
		targetHit th = board.AddComponent<targetHit>();
		th.parent = tt;
		th.col = board.GetComponent<BoxCollider>();
		th.objects = new[] { scene.obj("swinging board", board.transform), scene.obj("swinging broken", board.transform) };
		tt.targetObj = board;

		GameObject[] pads = { thing("turbo 1", o, "turbo", 8f), thing("pause 1", o, "pause", 16f), thing("bomb 1", o, "bomb", 24f) };
		foreach (GameObject p in pads) p.AddComponent<triggerCollider>().trigger = p.GetComponent<BoxCollider>();
		thing("reset pads", o, "Untagged", 70f).AddComponent<triggerReset>().triggers = pads;
		thing("safe zone", o, "safeZone", 36f);
	}

	// The forest's obstacles: a katapult, a falling tree, a rolling stone, a barrel and a TNT blockade.
	static void forest(Transform o)
	{
		kpController kp = thing("Katapult", o, "enemy", 40f).AddComponent<kpController>();
		kp.col = kp.GetComponent<Collider>();
		kp.kpObj = scene.obj("katapult arm", kp.transform);
		thing("katapult trigger", o, "katapult", 30f).AddComponent<kpCollider>().parent = kp;
		GameObject steen = thing("Steen", kp.transform, "enemy", -5f);
		kp.steen = steen;
		kp.steenAnim = steen.GetComponent<Animation>();
		thing("tree trigger", o, "vallende_boom", 15f).AddComponent<boomVal>();
		thing("stone trigger", o, "steenRol", 25f).AddComponent<steenRol>();
		vatCollider vat = thing("vat 1", o, "vat", 20f).AddComponent<vatCollider>();
		vat.col = vat.GetComponent<Collider>();
		vat.vat_obj = scene.obj("vat 1 barrel", vat.transform);

		tntSwitch tnt = thing("tnt", o, "Untagged", 50f).AddComponent<tntSwitch>();
		tnt.switches = new SpriteRenderer[3];
		tnt.switchAnim = new Animator[3];
		tnt.triggers = new Collider[3];
		foreach (switchCollider sc in switches(tnt.transform, "tnt switch", tnt.switches, tnt.switchAnim, tnt.triggers))
		{
			sc.type = "tnt";
			sc.controller_tnt = tnt;
		}
		tnt.container = thing("tnt blockade", tnt.transform, "forbidden", 0f);
		tnt.tnt = new[] { scene.obj("tnt charge", tnt.container.transform) };
		tnt.smoke = new[] { tnt.GetComponent<ParticleSystem>(), tnt.container.GetComponent<ParticleSystem>() };
	}

	// A switch controller's three switches (switchCollider nmb 0-2) side by side before it, with
	// their sprites, animators and triggers in the controller's arrays.
	static switchCollider[] switches(Transform controller, string name, SpriteRenderer[] sprites, Animator[] anims, Collider[] triggers)
	{
		var colliders = new switchCollider[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject s = thing(name + " " + i, controller, "switch", -2f);
			s.transform.localPosition = new Vector3(i - 1f, 2f, -2f);
			colliders[i] = s.AddComponent<switchCollider>();
			colliders[i].nmb = i;
			sprites[i] = s.AddComponent<SpriteRenderer>();
			anims[i] = s.GetComponent<Animator>();
			triggers[i] = s.GetComponent<Collider>();
		}
		return colliders;
	}

	// The haunted house's obstacle: a ghost.
	static void hauntedHouse(Transform o)
	{
		ghostHit g = thing("Spookje", o, "enemy", 30f).AddComponent<ghostHit>();
		g.col = g.GetComponent<Collider>();
		g.ghost_obj = scene.obj("ghost sheet", g.transform);
	}

	// Points a turret or ufo fires at, ahead of it and left, centre and right of the track.
	static Transform[] marks(Transform parent, int count)
	{
		var t = new Transform[count];
		for (int i = 0; i < count; i++)
		{
			t[i] = scene.obj(parent.name + " aim " + i, parent).transform;
			t[i].localPosition = new Vector3(i - 1f, 0f, -20f);
		}
		return t;
	}

	// An enemy's pool of shots ("bullet": they hurt the robot they reach).
	static GameObject[] shots(Transform parent, string name, int count)
	{
		var s = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			s[i] = thing(name + i, parent, "bullet", 0f);
			s[i].AddComponent<TrailRenderer>();
			s[i].AddComponent<enemyLaserController>();
		}
		return s;
	}
}
