// Stand-ins for the native plugin's iOS types (no iOS device here): the utility calls, the review
// request and ReplayKit print what was asked. ReplayKit's events are not fired by themselves.
using System;
using SA.Common.Models;
using SA.Common.Pattern;
using UnityEngine;

public enum IOSDialogResult { RATED, REMIND, DECLINED }

public static class IOSNativeUtility
{
	public static void ShowPreloader() { EngineHost.print("[ios] show preloader"); }

	public static void HidePreloader() { EngineHost.print("[ios] hide preloader"); }

	public static void SetApplicationBagesNumber(int count) { EngineHost.print("[ios] app badge " + count); }
}

public static class iOSReviewRequest
{
	public static void Request() { EngineHost.print("[rating] iOS: review request"); }
}

public class ISN_ReplayKit : Singleton<ISN_ReplayKit>
{
	// Never fired here, so no subscriber is kept.
	public static event Action<Result> ActionRecordStarted { add { } remove { } }
	public static event Action ActionRecordDiscard { add { } remove { } }

	ISN_ReplayKit() { }

	public void DiscardRecording() { EngineHost.print("[recording] discard the recording"); }
}

public class ReplayKitVideoShareResult
{
	internal ReplayKitVideoShareResult() { }
}
