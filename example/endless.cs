using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Endless mode: its world cards on the endless menu (main scene), and the endless scene with the
/// endlessController, each world's pool of sectors, floors and scenery (elController), the sector
/// trigger that lays out the next section (setTarget) and counts the passed one (levelExit), the
/// fall that ends a run, and the start platforms.
/// </summary>
public static class endless
{
	public static readonly string[] titles = { "MIXED", "HANGAR", "FOREST", "HAUNTED HOUSE" };
	// The sectors of each world's pool: spawnNextLevel draws among the first 45 until 40 are passed.
	public const int sectors = 50;
	// The floor types a sector can have (elController.spawnVloer and spawnBackGround).
	static readonly string[] floors = { "default", "gat_midden", "default", "water_klein", "gat_groot", "default", "water", "gat_bottom", "gat_top", "gat_muur" };

	public static void register()
	{
		EngineHost.registerScene("deathrun_endless_levels", build);
	}

	/// <summary>The endless mode's world cards on the endless menu (main scene): world 0 is the mixed run.</summary>
	public static void cards(navManager nm, levelLoader ll)
	{
		ll.endlessWorldContainers = new endlessWorldInfo[titles.Length];
		for (int w = 0; w < titles.Length; w++)
		{
			endlessWorldInfo card = placeholders.blank("endless world " + w, nm.uiScreens[5].transform).AddComponent<endlessWorldInfo>();
			card.world_nmb = w;
			card.world_title = titles[w];
			card.firstWorld = w == 0;
			card.locked_content = placeholders.blank("locked", card.transform);
			card.unlocked_content = placeholders.blank("unlocked", card.transform);
			card.world_title_txt = scene.text("endless " + w + " title", card.transform, "").GetComponent<Text>();
			card.world_score_txt = scene.text("endless " + w + " highscore", card.unlocked_content.transform, "").GetComponent<Text>();
			ll.endlessWorldContainers[w] = card;
		}
		// The score that passing a sector pops up (gc.increaseBackgroundScore).
		gameController gc = EngineHost.find("gc").GetComponent<gameController>();
		gc.backgroundFloatingText = new moveText[3];
		for (int i = 0; i < gc.backgroundFloatingText.Length; i++)
		{
			gc.backgroundFloatingText[i] = placeholders.blank("background floating text " + i, null).AddComponent<moveText>();
		}
	}

	static void build()
	{
		GameObject root = placeholders.blank("endless", null);
		endlessController elc = root.AddComponent<endlessController>();
		elc.hangarLevels = pool(elc, 1);
		elc.forestLevels = pool(elc, 2);
		elc.hauntedLevels = pool(elc, 3);
		elc.startPlatform = new GameObject[3];
		for (int i = 0; i < 3; i++) elc.startPlatform[i] = placeholders.blank("start platform " + (i + 1), root.transform);
		elc.ambient = new[] { placeholders.blank("ambient", root.transform) };

		// The sector trigger, halfway into the first section: entering it lays out the next section
		// and moves it 50 on; the robot runs on toward its end target, and counts the section passed
		// at its exit.
		GameObject track = scene.obj("track", root.transform);
		track.transform.localPosition = new Vector3(0f, 0f, 50f);
		GameObject trigger = placeholders.blank("sectorCollider", track.transform);
		trigger.tag = "enterSector";
		setTarget st = trigger.AddComponent<setTarget>();
		st.endTarget = scene.obj("sectorEndTarget", trigger.transform).transform;
		st.endTarget.localPosition = new Vector3(0f, 0f, 50f);
		elc.sectorCollider = trigger.transform;
		GameObject exit = placeholders.blank("sectorExit", trigger.transform);
		exit.tag = "exitSector";
		exit.AddComponent<levelExit>().title_transform = exit.transform;
		// The fall under the track's holes, where a run ends.
		placeholders.blank("deathZone", trigger.transform).tag = "death";
		placeholders.fill();
	}

	// One world's pool: its sectors (each with its floor type), floors and scenery, and the queues
	// that free the oldest once four are laid out.
	static GameObject pool(endlessController elc, int world)
	{
		elController el = placeholders.blank(titles[world] + " sectors", elc.transform).AddComponent<elController>();
		el.wid = world;
		el.sectors = new GameObject[sectors];
		for (int i = 0; i < sectors; i++)
		{
			GameObject s = placeholders.blank(titles[world] + " sector " + i, el.transform);
			s.AddComponent<sectorController>().vloerType = floors[i % floors.Length];
			s.SetActive(false);
			el.sectors[i] = s;
		}
		el.sectors_active = new int[sectors];
		el.sectors_queue = new int[4];
		el.background_queue = new int[4];
		el.vloeren = blanks(titles[world] + " floor ", 4, el.transform);
		el.backgrounds = blanks(titles[world] + " background ", 6, el.transform);
		el.backgrounds_active = new int[6];
		el.special_bg = blanks(titles[world] + " special background ", 9, el.transform);
		el.sbg_active = new int[9];
		return el.gameObject;
	}

	static GameObject[] blanks(string name, int count, Transform parent)
	{
		var a = new GameObject[count];
		for (int i = 0; i < count; i++) a[i] = placeholders.blank(name + i, parent);
		return a;
	}
}
