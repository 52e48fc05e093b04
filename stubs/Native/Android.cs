// Stand-ins for the native plugin's Android types (no Android device here): the app, the rate popup,
// the rating page, the share intent and local notifications print what was asked. What a device would
// fire back is not fired by itself: the player's answer to the rate popup comes from the host
// (ServiceHost.answerRatePopup); OnActivityResult and OnNotificationIdLoaded are never fired.
using System;
using SA.Common.Pattern;
using UnityEngine;

public enum AndroidDialogResult { RATED, REMIND, DECLINED }

public class AndroidActivityResult
{
	internal AndroidActivityResult() { }
}

public class AndroidApp : Singleton<AndroidApp>
{
	AndroidApp() { }

	/// <summary>Never fired here, so no subscriber is kept.</summary>
	public event Action<AndroidActivityResult> OnActivityResult { add { } remove { } }
}

public class AndroidRateUsPopUp
{
	/// <summary>The popup on screen, waiting for the player's answer.</summary>
	internal static AndroidRateUsPopUp open;

	AndroidRateUsPopUp() { }

	public event Action<AndroidDialogResult> ActionComplete;

	public static AndroidRateUsPopUp Create(string title, string message, string url)
	{
		EngineHost.print("[rating] rate popup: " + title + " / " + message + " (" + url + ")");
		open = new AndroidRateUsPopUp();
		return open;
	}

	internal static void answer(AndroidDialogResult result)
	{
		AndroidRateUsPopUp popup = open;
		open = null;
		if (popup == null)
		{
			EngineHost.print("[rating] no rate popup is open");
			return;
		}
		EngineHost.print("[rating] rate popup answered " + result);
		popup.ActionComplete?.Invoke(result);
	}
}

public static class AndroidNativeUtility
{
	public static void OpenAppRatingPage(string url) { EngineHost.print("[rating] open the rating page " + url); }
}

public static class AndroidSocialGate
{
	public static void StartShareIntent(string caption, string message, string subject)
	{
		EngineHost.print("[sharing] " + caption + ": " + message);
	}

	public static void StartShareIntent(string caption, string message, Texture2D texture, string subject)
	{
		EngineHost.print("[sharing] " + caption + ": " + message + " (with an image)");
	}
}

public class AndroidNotificationBuilder
{
	internal int id;
	internal string title;
	internal string message;
	internal int seconds;

	public AndroidNotificationBuilder(int id, string title, string message, int time)
	{
		this.id = id;
		this.title = title;
		this.message = message;
		seconds = time;
	}
}

public class AndroidNotificationManager : Singleton<AndroidNotificationManager>
{
	AndroidNotificationManager() { }

	/// <summary>Never fired here, so no subscriber is kept.</summary>
	public event Action<int> OnNotificationIdLoaded { add { } remove { } }

	public void LocadAppLaunchNotificationId() { EngineHost.print("[notifications] Android: load the launch notification id"); }

	public void CancelAllLocalNotifications() { EngineHost.print("[notifications] Android: cancel all local notifications"); }

	public int ScheduleLocalNotification(AndroidNotificationBuilder builder)
	{
		EngineHost.print("[notifications] Android: schedule #" + builder.id + " in " + builder.seconds + " s: " + builder.title + " / " + builder.message);
		return builder.id;
	}
}
