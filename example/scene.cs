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
	// The screens navManager shows by index (goToMenu, showGameOverUI, pauseManager). Pause shows the
	// failed game-over screen (6); statistics and missions are popups (nm.stats_info, missions_info),
	// and the game UI is nm.gameUI. 7 and 11 are only current_ui for a moment (showEndlessMode,
	// pauseGame); no code shows 7 or 9 to 11.
	static readonly string[] screens = { "home", "world select", "level select", "robot workshop", "game over", "endless select", "game over failed and pause", "screen 7", "options", "screen 9", "screen 10", "screen 11" };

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
		// cbSystemManager first: its Start sets the platform that navManager's Start reads.
		ui.AddComponent<cbSystemManager>();
		navManager nm = ui.AddComponent<navManager>();
		ui.AddComponent<optionsManager>();
		ui.AddComponent<pauseManager>();
		ui.AddComponent<giftManager>();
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
		// The post-processing example's wheel, turned by the arrow keys; its material shows the motion.
		ExampleWheelController wheel = placeholders.blank("wheel", null).AddComponent<ExampleWheelController>();
		wheel.acceleration = 20f;
		wheel.motionVectorRenderer = wheel.gameObject.AddComponent<Renderer>();
		wheel.motionVectorRenderer.material = new Material(Shader.Find("Standard"));

		lm.world_scenes = worldScenes;
		gc.stars_collected = new int[3];
		gc.playtips = new[] { "TIP: COLLECT ENERGY TO KEEP RUNNING.", "TIP: SHOOT CRATES FOR EXTRA POINTS.", "TIP: SLIDE UNDER LOW OBSTACLES." };

		nm.uiScreens = new GameObject[screens.Length];
		for (int i = 0; i < screens.Length; i++)
		{
			nm.uiScreens[i] = placeholders.blank(screens[i], ui.transform);
			nm.uiScreens[i].SetActive(i == 0);
		}
		menus.build(nm, ll);
		menus.layout(ui);
		endless.cards(nm, ll);
		workshop.build(pg);
		robot.build(pg);
		missions.build(pg);
		placeholders.fill();
	}
}
