// Stand-ins for the engine's global services (Unity is not here): Debug, Application, Screen,
// QualitySettings, RenderSettings, Resources, ScreenCapture and RemoteSettings. Nothing is rendered;
// settings hold what the scripts set, and a request the engine would carry out prints one line.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { EngineHost.print(message == null ? "Null" : message.ToString()); }
	}

	public enum RuntimePlatform { LinuxPlayer, OSXPlayer, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static int targetFrameRate = -1;

		public static void OpenURL(string url) { EngineHost.print("[application] open " + url); }
	}

	public struct Resolution
	{
		public int width;
		public int height;
	}

	public static class Screen
	{
		static Resolution current = new Resolution { width = 1920, height = 1080 };

		public static int width { get { return current.width; } }

		public static int height { get { return current.height; } }

		public static Resolution currentResolution { get { return current; } }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			current = new Resolution { width = width, height = height };
		}
	}

	public static class QualitySettings
	{
		public static float shadowDistance = 150f;
	}

	public static class RenderSettings
	{
		public static Color ambientSkyColor;
		public static Color ambientEquatorColor;
		public static Color ambientGroundColor;
		public static Color fogColor;
	}

	public static class Resources
	{
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public static class ScreenCapture
	{
		public static void CaptureScreenshot(string filename, int superSize)
		{
			EngineHost.print("[screen capture] " + filename + " x" + superSize);
		}
	}

	/// <summary>No remote settings are fetched here: each value is its default, and Updated fires when
	/// the host calls EngineHost.remoteSettingsUpdated.</summary>
	public static class RemoteSettings
	{
		public delegate void UpdatedEventHandler();

		public static event UpdatedEventHandler Updated;

		internal static void raise() { Updated?.Invoke(); }

		internal static void forgetSubscribers() { Updated = null; }

		public static bool GetBool(string key, bool defaultValue) { return defaultValue; }

		public static float GetFloat(string key, float defaultValue) { return defaultValue; }
	}
}
