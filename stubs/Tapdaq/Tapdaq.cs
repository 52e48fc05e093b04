// Stand-in for the Tapdaq ads SDK (no ad network here): no ad is shown, each AdManager call prints one
// line. Loads finish at once, so a rewarded video is always ready. A shown video reports AdClosed; a
// shown rewarded video reports RewardVideoValidated for its tag, then AdClosed. TapdaqConfigLoaded and
// AdAvailable are not fired: the game loads its ads itself at Start and needs neither.
using System;
using UnityEngine;

namespace Tapdaq
{
	public static class AdManager
	{
		public static void Init() { EngineHost.print("[ads] init"); }

		public static void LaunchMediationDebugger() { EngineHost.print("[ads] open the mediation debugger"); }

		public static void LoadVideo(string tag) { EngineHost.print("[ads] load video \"" + tag + "\""); }

		public static void LoadRewardedVideo(string tag) { EngineHost.print("[ads] load rewarded video \"" + tag + "\""); }

		public static bool IsRewardedVideoReady(string tag) { return true; }

		public static void ShowVideo(string tag)
		{
			EngineHost.print("[ads] show video \"" + tag + "\"");
			TDCallbacks.closed(new TDAdEvent(true));
		}

		public static void ShowRewardVideo(string tag)
		{
			EngineHost.print("[ads] show rewarded video \"" + tag + "\"");
			TDCallbacks.validated(new TDVideoReward(tag));
			TDCallbacks.closed(new TDAdEvent(false));
		}
	}

	public static class TDCallbacks
	{
		// Never fired here, so no subscriber is kept.
		public static event Action TapdaqConfigLoaded { add { } remove { } }
		public static event Action<TDAdEvent> AdAvailable { add { } remove { } }

		public static event Action<TDAdEvent> AdClosed;
		public static event Action<TDVideoReward> RewardVideoValidated;

		internal static void closed(TDAdEvent e) { AdClosed?.Invoke(e); }

		internal static void validated(TDVideoReward reward) { RewardVideoValidated?.Invoke(reward); }

		internal static void forgetSubscribers()
		{
			AdClosed = null;
			RewardVideoValidated = null;
		}
	}

	public class TDVideoReward
	{
		internal TDVideoReward(string tag) { Tag = tag; }

		public string Tag { get; }
	}
}

/// <summary>An ad's event: a video (interstitial) or a rewarded video.</summary>
public class TDAdEvent
{
	bool video;

	internal TDAdEvent(bool video) { this.video = video; }

	public bool IsVideoEvent() { return video; }
}
