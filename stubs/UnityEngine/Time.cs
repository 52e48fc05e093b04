// Stand-in for UnityEngine.Time (Unity is not here): the host steps fixed frames of 1/60 s; scaled
// time follows timeScale, and FixedUpdate sees the fixed step of 0.02 s.
namespace UnityEngine
{
	public static class Time
	{
		internal const float frame = 1f / 60f;
		internal const float fixedStep = 0.02f;
		internal static float scaled;
		internal static float unscaled;
		internal static bool inFixedUpdate;

		public static float timeScale = 1f;

		public static float time { get { return scaled; } }

		public static float deltaTime { get { return inFixedUpdate ? fixedStep : frame * timeScale; } }

		public static float unscaledDeltaTime { get { return frame; } }
	}
}
