// Stand-in for UnityEngine.SceneManagement (Unity is not here): a scene is built by the builder that the
// host registered for its name (EngineHost.registerScene); unloading destroys its root objects at the
// end of the frame.
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			if (!EngineHost.scenes.TryGetValue(sceneName, out System.Action build))
			{
				EngineHost.error("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
				return null;
			}
			EngineHost.load(sceneName, build);
			return new AsyncOperation();
		}

		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			foreach (GameObject g in EngineHost.objects.ToArray())
			{
				if (g.scene == sceneName && g.transform.parent == null) Object.Destroy(g);
			}
			return new AsyncOperation();
		}
	}
}
