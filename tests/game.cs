using System.IO;
using UnityEngine;

/// <summary>What the tests share: the game started as the host starts it, a world level played from
/// its cards, and the host's inputs.</summary>
static class game
{
	public static T get<T>(string name) { return EngineHost.find(name).GetComponent<T>(); }

	public static void run(params string[] lines) { foreach (string l in lines) program.run(l); }

	public static string screen() { return string.Join("\n", EngineHost.screen()); }

	/// <summary>A PlayerPrefs file holding the given lines ("type\tkey\tvalue").</summary>
	public static string prefs(params string[] lines)
	{
		string file = Path.GetTempFileName();
		File.WriteAllLines(file, lines);
		return file;
	}

	/// <summary>The game started on the PlayerPrefs file (a new one by default) for the platform, then
	/// the remote settings arriving, as the host does it.</summary>
	public static string start(string file = null, string platform = "pc")
	{
		file = file ?? Path.GetTempFileName();
		EngineHost.echo = false;
		scene.start(file);
		get<cbSystemManager>("ui").current_platform = platform;
		EngineHost.step(1);
		EngineHost.remoteSettingsUpdated();
		EngineHost.step(1);
		return file;
	}

	/// <summary>From the home screen to a world level, both unlocked first: the world card, the level
	/// card, then the seconds given.</summary>
	public static levelLoader play(int world, int level, float seconds)
	{
		PlayerPrefs.SetInt("rdr_world_locked_" + world, 1);
		PlayerPrefs.SetInt("rdr_lvl_locked_" + level, 1);
		run("click ui showWorldMode", "wait 1", "click \"world " + world + "\" loadLevels", "wait 1", "click \"level " + level + "\" playLevel");
		EngineHost.wait(seconds);
		return get<levelLoader>("ll");
	}
}
