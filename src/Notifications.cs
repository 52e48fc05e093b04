/*
 * Manages local notifications. At start it cancels all Android notifications once the launch
 * notification id has loaded. After iOS permission succeeds it stores a flag and schedules a
 * single Android reminder, and setNotification schedules only while that flag is "yes".
 */
using SA.Common.Pattern;
using SA.IOSNative.UserNotifications;
using UnityEngine;
using UnityEngine.UI;

public class Notifications : MonoBehaviour {

	// Use this for initialization
	void Start () {
		AndroidNotificationManager.Instance.OnNotificationIdLoaded += OnNotificationIdLoaded;
		AndroidNotificationManager.Instance.LocadAppLaunchNotificationId ();
	}

	void OnNotificationIdLoaded(int notificationid){
		// The loaded id is ignored; every pending local notification is cancelled.
		AndroidNotificationManager.Instance.CancelAllLocalNotifications();
	}

	public void askNotifcationPermission() {
		//Requst iOS Nofitification permissions
		IOSNativeUtility.SetApplicationBagesNumber(0);
		NotificationCenter.CancelAllNotifications();
		NotificationCenter.RequestPermissions(result => {
			if (result.IsSucceeded) {
				PlayerPrefs.SetString("cbs_set_notification","yes");
				setNotification();
			}
		});
	}

	public void setNotification(){
		if (PlayerPrefs.GetString ("cbs_set_notification") == "yes") {			
			// Cancelling first keeps at most one scheduled reminder, however often this is called.
			AndroidNotificationManager.Instance.CancelAllLocalNotifications();

			int id =  SA.Common.Util.IdFactory.NextId;
			AndroidNotificationBuilder builder = new AndroidNotificationBuilder(id, "Free gift ready!", "Your free gift is ready to be opened!", 21600);
			AndroidNotificationManager.Instance.ScheduleLocalNotification(builder);
			Debug.Log ("notification set!");
		}
	}

}
