using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The main scene, built in code as the editor would have built it: the managers on their objects,
/// the references between them, the menus, the world and level cards, the robots and the missions.
/// The world and endless scenes are registered for SceneManager (worlds.cs, endless.cs).
/// </summary>
public static class scene
{
	public static readonly string[] worldTitles = { "TUTORIAL", "HANGAR", "FOREST", "HAUNTED HOUSE" };
	public static readonly string[] worldScenes = { "cb_world_hangar", "cb_world_hangar", "cb_world_forest", "cb_world_haunted_house" };
	// The first level id of each world, and one past the last: 0-3 tutorial, 4-28 hangar, 29-53 forest, 54-78 haunted house.
	public static readonly int[] firstLevel = { 0, 4, 29, 54, 79 };
	public static readonly string[] robotNames = { "robot", "toy", "pig", "cannon", "machine" };
	// The screens navManager shows by index.
	static readonly string[] screens = { "home", "world select", "level select", "robot workshop", "game over", "endless select", "game over failed", "game ui", "options", "statistics", "missions", "pause" };

	/// <summary>Starts the game: a fresh engine on the given PlayerPrefs file, then the main scene.</summary>
	public static void start(string prefsFile)
	{
		freshStatics();
		EngineHost.reset(prefsFile);
		worlds.register();
		endless.register();
		EngineHost.load("main", build);
	}

	// The game's static fields as a new run of the program has them (read before any script runs),
	// so that a second start in one process (the tests) begins afresh.
	static Dictionary<FieldInfo, object> initialStatics;

	static void freshStatics()
	{
		if (initialStatics == null)
		{
			initialStatics = new Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(gameController).Assembly.GetTypes())
			{
				if (t.ContainsGenericParameters) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (!f.IsLiteral && !f.IsInitOnly) initialStatics[f] = f.GetValue(null);
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> f in initialStatics) f.Key.SetValue(null, f.Value);
	}

	public static GameObject obj(string name, Transform parent)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent, false);
		return g;
	}

	public static GameObject text(string name, Transform parent, string value)
	{
		GameObject g = obj(name, parent);
		g.AddComponent<Text>().text = value;
		return g;
	}

	static void build()
	{
		GameObject camera = obj("Main Camera", null);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		obj("EventSystem", null).AddComponent<EventSystem>();

		GameObject ui = placeholders.blank("ui", null);
		ui.AddComponent<CanvasScaler>();
		navManager nm = ui.AddComponent<navManager>();
		ui.AddComponent<optionsManager>();
		ui.AddComponent<pauseManager>();
		ui.AddComponent<giftManager>();
		ui.AddComponent<cbSystemManager>();
		ui.AddComponent<popupManager>();
		ui.AddComponent<uiManager>();

		GameObject mh = obj("mh", null);
		mh.AddComponent<Achievements>();
		mh.AddComponent<NativeEvents>();
		mh.AddComponent<Sharing>();
		mh.AddComponent<Recording>();
		mh.AddComponent<Rating>();
		mh.AddComponent<Notifications>();
		mh.AddComponent<Ads>();
		mh.AddComponent<Purchaser>();

		progressController pg = obj("pg", null).AddComponent<progressController>();
		gameController gc = obj("gc", null).AddComponent<gameController>();
		levelLoader ll = obj("ll", null).AddComponent<levelLoader>();
		loadManager lm = obj("lm", null).AddComponent<loadManager>();
		obj("go", null).AddComponent<goManager>();
		obj("sm", null).AddComponent<statsManager>();
		obj("rm", null).AddComponent<rechargeManager>();
		obj("sc", null).AddComponent<soundManager>();
		obj("pc", null).AddComponent<particleController>();
		obj("shake", null).AddComponent<shakeManager>().cameraObject = camera.transform;
		obj("input", null).AddComponent<controllerInput>();
		obj("uipc", null).AddComponent<uiControllerPC>();
		robot.build();

		lm.world_scenes = worldScenes;
		gc.stars_collected = new int[3];
		gc.playtips = new[] { "TIP: COLLECT ENERGY TO KEEP RUNNING.", "TIP: SHOOT CRATES FOR EXTRA POINTS.", "TIP: SLIDE UNDER LOW OBSTACLES." };

		nm.uiScreens = new GameObject[screens.Length];
		for (int i = 0; i < screens.Length; i++)
		{
			nm.uiScreens[i] = placeholders.blank(screens[i], ui.transform);
			nm.uiScreens[i].SetActive(i == 0);
		}
		cards(nm, ll);
		robots(pg);
		missions.build(pg);
		placeholders.fill();
	}

	// The world cards on the world menu, and each world's level cards in its scrolling list.
	static void cards(navManager nm, levelLoader ll)
	{
		ll.worldContainers = new worldInfo[4];
		ll.levelContainers = new GameObject[4];
		ll.levelInfoContainers = new levelInfo[firstLevel[4]];
		nm.world_level_containers = new RectTransform[4];
		for (int w = 0; w < 4; w++)
		{
			worldInfo card = placeholders.blank("world " + w, nm.uiScreens[1].transform).AddComponent<worldInfo>();
			card.world_nmb = w;
			card.world_title = worldTitles[w];
			card.firstWorld = w == 0;
			card.lastWorld = w == 3;
			card.stars_needed = new[] { 0, 0, 50, 100 }[w];
			card.locked_content = placeholders.blank("locked", card.transform);
			card.unlocked_content = placeholders.blank("unlocked", card.transform);
			card.stars_needed_label = text("stars needed", card.locked_content.transform, "").GetComponent<Text>();
			card.stars_needed_info = text("stars needed info", card.locked_content.transform, "").GetComponent<Text>();
			ll.worldContainers[w] = card;

			GameObject list = placeholders.blank("levels of world " + w, nm.uiScreens[2].transform);
			list.SetActive(false);
			scrollMover mover = list.AddComponent<scrollMover>();
			mover.scroller = placeholders.blank("scroller", list.transform).AddComponent<ScrollRect>();
			mover.scroller.content = (RectTransform)list.transform;
			ll.levelContainers[w] = list;
			nm.world_level_containers[w] = (RectTransform)list.transform;
			int count = firstLevel[w + 1] - firstLevel[w];
			card.levels = new levelInfo[count];
			mover.btns = new GameObject[count];
			for (int i = 0; i < count; i++)
			{
				int id = firstLevel[w] + i;
				levelInfo level = placeholders.blank("level " + id, list.transform).AddComponent<levelInfo>();
				level.lvl_id = id;
				level.level_nmb = i + 1;
				level.level_title = worldTitles[w] + " " + (i + 1);
				level.firstLevel = i == 0;
				level.lastLevel = i == count - 1;
				level.parent = mover;
				level.coins_needed = i % 2 == 0 ? 10 + i : 0;
				level.targets_needed = i % 2 == 1 ? 5 + i : 0;
				level.crates_needed = i % 3 == 0 ? 3 : 0;
				level.enemies_needed = i % 3 == 1 ? 2 : 0;
				level.time_needed = 30 + i;
				level.goals = new[] { placeholders.blank("completed", level.transform), placeholders.blank("not completed", level.transform) };
				level.locked_content = placeholders.blank("locked", level.transform);
				level.unlocked_content = placeholders.blank("unlocked", level.transform);
				card.levels[i] = level;
				mover.btns[i] = level.gameObject;
				ll.levelInfoContainers[id] = level;
			}
		}
	}

	// The five robots of the workshop; the first is the one every player has.
	static void robots(progressController pg)
	{
		pg.robots = new GameObject[robotNames.Length];
		for (int i = 0; i < robotNames.Length; i++)
		{
			robotInfo r = placeholders.blank(robotNames[i], null).AddComponent<robotInfo>();
			r.robot_name = robotNames[i];
			r.unlocked = i == 0;
			r.unlock_mission = 15 * i;
			r.unlock_price = "";
			r.pieces_found = new int[6];
			r.rb_bullets = new GameObject[robot.lasers];
			for (int b = 0; b < robot.lasers; b++)
			{
				laserController laser = placeholders.blank(robotNames[i] + " laser " + b, r.transform).AddComponent<laserController>();
				laser.laserTransform = laser.transform;
				r.rb_bullets[b] = laser.gameObject;
			}
			pg.robots[i] = r.gameObject;
		}
	}
}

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
