// Stand-in for the GameAnalytics SDK (nothing is sent here): each design event prints one line.
using System.Globalization;
using UnityEngine;

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		public static void NewDesignEvent(string eventName) { EngineHost.print("[analytics] " + eventName); }

		public static void NewDesignEvent(string eventName, float eventValue)
		{
			EngineHost.print("[analytics] " + eventName + " = " + eventValue.ToString(CultureInfo.InvariantCulture));
		}
	}
}
