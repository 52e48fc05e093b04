/*
 * Asks players to rate the game. rateGame fires the iOS review request on every call and opens an
 * Android rate pop-up unless the saved choice shows the player already rated or declined. The
 * pop-up's answer is saved under cbs_rate_option. rateGameApp opens the rating page directly, with
 * no checks.
 */
using UnityEngine;
using UnityEngine.UI;

//APPLE STORE - https://itunes.apple.com/us/app/super-hyper-ball-2/id1153773183?l=nl&ls=1&mt=8
public class Rating : MonoBehaviour {

	public string rateUrl = "https://itunes.apple.com/us/app/super-hyper-ball-2/id1153773183?l=nl&ls=1&mt=8";

	public void rateGame() {
        iOSReviewRequest.Request();
        AndroidRateUsPopUp rate;
		// Worked cases: a missing or empty value shows the pop-up, "remind" shows it, and "rated"
		// or "decline" shows nothing.
		if (PlayerPrefs.GetString("cbs_rate_option") != string.Empty) {
			if (PlayerPrefs.GetString("cbs_rate_option") == "remind" || 
				PlayerPrefs.GetString("cbs_rate_option") == string.Empty) {

				rate = AndroidRateUsPopUp.Create("Want more worlds and robots?","Please rate Crashbots to support future updates!", rateUrl);
				rate.ActionComplete += onAndroidRatePopUpClose;
			}
		} else {
			rate = AndroidRateUsPopUp.Create("Want more worlds and robots?", "Please rate Crashbots to support future updates!", rateUrl);
			rate.ActionComplete += onAndroidRatePopUpClose;
		}
	}


	void onAndroidRatePopUpClose(AndroidDialogResult result) {
		switch(result) {
		case AndroidDialogResult.RATED:
			PlayerPrefs.SetString ("cbs_rate_option","rated");
			break;
		case AndroidDialogResult.REMIND:
			// Storing an empty string makes the next rateGame show the pop-up again;
			// cbs_rate_check is also reset to 0.
			PlayerPrefs.SetString ("cbs_rate_option",string.Empty);
			PlayerPrefs.SetInt ("cbs_rate_check",0);
			break;
		case AndroidDialogResult.DECLINED:
			PlayerPrefs.SetString ("cbs_rate_option","decline");
			break;
		}
	} 

	/// <summary>
	/// Same mapping as the Android handler, applied to iOS dialog results.
	/// </summary>
	void onRatePopUpClose(IOSDialogResult result) {
		switch(result) {
		case IOSDialogResult.RATED:
			PlayerPrefs.SetString ("cbs_rate_option","rated");
			break;
		case IOSDialogResult.REMIND:
			PlayerPrefs.SetString ("cbs_rate_option",string.Empty);
			PlayerPrefs.SetInt ("cbs_rate_check",0);
			break;
		case IOSDialogResult.DECLINED:
			PlayerPrefs.SetString ("cbs_rate_option","decline");
			break;
		}
	} 

	public void rateGameApp() {

		AndroidNativeUtility.OpenAppRatingPage(rateUrl);

	}
}
