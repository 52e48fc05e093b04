// Stand-ins for the native plugin's Game Center types (no Game Center here): nothing initialises Game
// Center, so IsInitialized stays false; a submitted achievement or score prints one line.
using System.Globalization;
using SA.Common.Models;
using UnityEngine;

public static class GameCenterManager
{
	public static bool IsInitialized { get { return false; } }

	public static void ReportScore(long score, string leaderboardId)
	{
		EngineHost.print("[leaderboards] Game Center: " + score + " to \"" + leaderboardId + "\"");
	}

	public static void SubmitAchievement(float percent, string achievementId, bool isCompleteNotification = true)
	{
		EngineHost.print("[achievements] Game Center: " + achievementId + " at " + percent.ToString(CultureInfo.InvariantCulture) + "%");
	}
}

public class GK_AchievementProgressResult : Result
{
	internal GK_AchievementProgressResult() { }

	public GK_AchievementTemplate Achievement { get; internal set; }
}

public class GK_AchievementTemplate
{
	internal GK_AchievementTemplate() { }
}
