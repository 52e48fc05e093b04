using UnityEngine;

/// <summary>The endless scene: the endlessController and its sectors.</summary>
public static class endless
{
	public static void register()
	{
		EngineHost.registerScene("deathrun_endless_levels", build);
	}

	/// <summary>The endless mode's world cards on the endless menu (main scene).</summary>
	public static void cards(navManager nm, levelLoader ll)
	{
	}

	static void build()
	{
		GameObject root = placeholders.blank("endless", null);
		root.AddComponent<endlessController>();
		placeholders.fill();
	}
}
