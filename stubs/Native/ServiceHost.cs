// The service stand-ins' own hook for the host program and the tests (not a vendor name): the answers
// the player gives to the platform's questions, the one event the host raises (the rate popup's answer),
// and a reset that forgets every service's state and subscribers.
using System.Collections.Generic;
using Tapdaq;

public static class ServiceHost
{
	/// <summary>The Android permissions the player grants when asked; any other is denied.</summary>
	public static HashSet<AN_Permission> granted = new HashSet<AN_Permission>();
	/// <summary>Whether the player allows notifications when iOS asks.</summary>
	public static bool notificationsAllowed;

	/// <summary>The player's answer to the rate popup on screen: its ActionComplete fires with it.</summary>
	public static void answerRatePopup(AndroidDialogResult result) { AndroidRateUsPopUp.answer(result); }

	/// <summary>Forgets every service's state and subscribers, as a fresh start of the program does.</summary>
	internal static void reset()
	{
		granted.Clear();
		notificationsAllowed = false;
		AndroidRateUsPopUp.open = null;
		GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
		SA.Common.Util.IdFactory.last = 0;
		TDCallbacks.forgetSubscribers();
		PermissionsManager.forgetSubscribers();
	}
}
