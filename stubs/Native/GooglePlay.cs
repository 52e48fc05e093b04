// Stand-ins for the native plugin's Google Play types (no Google Play here): sign-in, achievements and leaderboards
// print what was asked. Connect signs in at once. ActionAchievementsLoaded is never fired.
using System;
using SA.Common.Pattern;
using UnityEngine;

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public class GooglePlayConnection : Singleton<GooglePlayConnection>
{
	internal static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;

	GooglePlayConnection() { }

	public static GPConnectionState State { get { return state; } }

	public void Connect()
	{
		EngineHost.print("[sign-in] Google Play: connect");
		state = GPConnectionState.STATE_CONNECTED;
	}
}

public class GooglePlayManager : Singleton<GooglePlayManager>
{
	/// <summary>Never fired here, so no subscriber is kept.</summary>
	public static event Action<GooglePlayResult> ActionAchievementsLoaded { add { } remove { } }

	GooglePlayManager() { }

	public void LoadAchievements() { EngineHost.print("[achievements] Google Play: load achievements"); }

	public void ShowAchievementsUI() { EngineHost.print("[achievements] Google Play: show achievements"); }

	public void UnlockAchievementById(string achievementId) { EngineHost.print("[achievements] Google Play: unlock \"" + achievementId + "\""); }

	public void SubmitScore(string leaderboardId, long score) { EngineHost.print("[leaderboards] Google Play: " + score + " to \"" + leaderboardId + "\""); }
}

public class GooglePlayResult
{
	internal GooglePlayResult() { }
}

public class GP_AchievementResult
{
	internal GP_AchievementResult() { }
}
