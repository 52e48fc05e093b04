using UnityEngine;

/// <summary>The endless scene: the endlessController and its sectors.</summary>
public static class endless
{
	public static void register()
	{
		EngineHost.registerScene("deathrun_endless_levels", build);
	}

	static void build()
	{
		GameObject root = placeholders.blank("endless", null);
		root.AddComponent<endlessController>();
		placeholders.fill();
	}
}
