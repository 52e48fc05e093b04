/*
 * Keeps the platform and input state, Cancel-button navigation and the purchase flags for the
 * menus. Start copies the inspector's current_platform into the static platform, scans the
 * connected controllers, and on mobile swaps the visible buttons and fits the layout to the screen
 * shape. Purchases are stored as string flags in PlayerPrefs. checkIAPs reads those flags back
 * into the booleans and the iap_btns pairs, while enableCoinDoubler, removeAds and unlockAll write
 * them. Showing a video ad also runs a cooldown that holds the options manager's adready flag
 * false.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class cbSystemManager : MonoBehaviour
{
    /// <summary>
    /// Static so other classes can read it without a reference; Start overwrites it with
    /// current_platform.
    /// </summary>
    public static string platform = "pc";
    public static bool keyboard = true;
    public static bool controller_attached = false;
    /// <summary>
    /// Filled by ControllerCheck with lowercased joystick names, one slot per name Unity reports.
    /// </summary>
    public string[] currentControllers;

    public bool endless_unlocked = false;
    public bool speedrun_unlocked = false;
    public bool bossrush_unlocked = false;

    public popupManager pm;
    public levelLoader ll;
    public gameController gc;
    public progressController pg;
    public bool ads_removed = false;
    public bool coins_doubled = false;
    public bool unlock_all = false;
    public GameObject[] iap_btns;
    public GameObject[] mobile_btns;
    public RectTransform menu_btns;
    public static bool iphonex;

    public float controllerCheckTimer = 2f;
    public float controllerCheckTimerOG = 2f;

    public optionsManager om;

    public Ads adc;

    public string current_platform = "pc";

    // Use this for initialization
    void Start()
    {
        
        // Copied before the mobile check below so that check sees the inspector's value.
        platform = current_platform;
        
        ControllerCheck();

        // Buttons 0 and 1 are hidden and 2 and 3 are shown, so mobile_btns needs at least four
        // entries.
        if (platform == "mobile")
        {
            mobile_btns[0].SetActive(false);
            mobile_btns[1].SetActive(false);
            mobile_btns[2].SetActive(true);
            mobile_btns[3].SetActive(true);

            // An aspect ratio of 2 or more, such as 2436/1125 ≈ 2.17, takes this branch and
            // matches the canvas to height; 1920/1080 ≈ 1.78 matches width and shifts the menu
            // buttons 50 units left.
            if((float)Screen.width / (float)Screen.height >= 2)
            {
                gameObject.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
                menu_btns.anchoredPosition = new Vector2(0, 0);
                Camera.main.farClipPlane = 175;
                QualitySettings.shadowDistance = 70;
                iphonex = true;
            }
            else
            {
                gameObject.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
                menu_btns.anchoredPosition = new Vector2(-50, 0);
                iphonex = false;
            }
        }
    }

    void Update()
    {
        if(Input.GetButtonUp("Cancel"))
        {
            // Goes back whenever the player is outside gameplay or a popup is open; in game with
            // no popup, Cancel does nothing here.
            if (gc.nm.currentMenu != "game" || gc.nm.active_popup != string.Empty)
                gc.nm.goBack();
        }
    }

    /// <summary>
    /// Each purchase owns a pair in iap_btns: the even index is shown while it is not owned, the
    /// odd one once owned. The unlock-all flag also unlocks every world and the robots again on
    /// each call, so that state is restored from the saved flag.
    /// </summary>
    public void checkIAPs()
    {
        if (PlayerPrefs.GetString("cb_remove_ads") == "ads_removed")
        {
            ads_removed = true;
            iap_btns[0].SetActive(false);
            iap_btns[1].SetActive(true);
        }
        else
        {
            ads_removed = false;
            iap_btns[0].SetActive(true);
            iap_btns[1].SetActive(false);
        }

        if (PlayerPrefs.GetString("cb_coin_doubler") == "coins_doubled")
        {
            coins_doubled = true;
            iap_btns[2].SetActive(false);
            iap_btns[3].SetActive(true);
        }
        else
        {
            coins_doubled = false;
            iap_btns[2].SetActive(true);
            iap_btns[3].SetActive(false);
        }

        if (PlayerPrefs.GetString("cb_unlocked_all") == "unlocked_all")
        {
            unlock_all = true;
            iap_btns[4].SetActive(false);
            iap_btns[5].SetActive(true);

            for (int i = 0; i < ll.worldContainers.Length; i++)
            {
                ll.worldContainers[i].unlockWorld_bg();
            }

            gc.pg.unlockRobots_bg();
        }
        else
        {
            unlock_all = false;
            iap_btns[4].SetActive(true);
            iap_btns[5].SetActive(false);
        }
    }

    public void enableCoinDoubler()
    {
        coins_doubled = true;
        iap_btns[2].SetActive(false);
        iap_btns[3].SetActive(true);

        PlayerPrefs.SetString("cb_coin_doubler", "coins_doubled");
        gc.pg.showMessagePopup("COINS DOUBLED!", "YOU WILL EARN TWICE THE AMOUNT OF COINS!");
    }

    public void removeAds()
    {
        ads_removed = true;
        iap_btns[0].SetActive(false);
        iap_btns[1].SetActive(true);

        PlayerPrefs.SetString("cb_remove_ads", "ads_removed");
        gc.pg.showMessagePopup("ADS REMOVED!", "YOU HAVE DISABLED ALL ADVERTISEMENTS!\n<size=30>(Optional rewarded videos will be still be active.)</size>");
    }

    public void unlockAll()
    {
        unlock_all = true;

        // Unlock-all includes the other two purchases, so their flags are written before
        // checkIAPs. That makes checkIAPs flip all three button pairs at once.
        PlayerPrefs.SetString("cb_coin_doubler", "coins_doubled");
        PlayerPrefs.SetString("cb_remove_ads", "ads_removed");

        PlayerPrefs.SetString("cb_unlocked_all", "unlocked_all");

        checkIAPs();

        for (int i = 0; i < ll.worldContainers.Length; i++)
        {
            ll.worldContainers[i].unlockWorld_bg();
        }

        gc.pg.unlockRobots_bg();
        endless_unlocked = true;

        pg.showMessagePopup("EVERYTHING UNLOCKED!", "EVERY WORLD, ROBOT, AND IAP PURCHASE IS NOW UNLOCKED!");
    }

    //Open url
    public void openUrl(string url)
    {
        Application.OpenURL(url);
    }


    public void showVideoAd()
    {
        adc.showVideoAd();
        StartCoroutine(startAdCoolDown());
    }

    /// <summary>
    /// Holds adready false for om.ads_cooldown seconds, counted from when showVideoAd returns.
    /// </summary>
    public IEnumerator startAdCoolDown()
    {
        om.adready = false;
        yield return new WaitForSeconds(om.ads_cooldown);
        om.adready = true;
    }

    /// <summary>
    /// Rebuilds the controller list from Input.GetJoystickNames. Xbox names and "wireless
    /// controller" set controller_attached and clear keyboard. Empty names set nothing. Any other
    /// name sets controller_attached but leaves keyboard as it was. Nothing here sets keyboard back
    /// to true.
    /// </summary>
    public void ControllerCheck()
    {
        controller_attached = false;

        Array.Clear(currentControllers, 0, (currentControllers).Length);
        // After the clear, the array is resized to the current joystick count, and the loop below
        // rewrites every slot.
        Array.Resize(ref currentControllers, (Input.GetJoystickNames()).Length);
        int ccCount = 0;

        for (int i = 0; i < Input.GetJoystickNames().Length; i++)
        {
            currentControllers[i] = (Input.GetJoystickNames())[i].ToLower();

            if (currentControllers[i] == "controller (xbox 360 for windows)" || currentControllers[i] == "controller (xbox 360 wireless receiver for windows)" || currentControllers[i] == "controller (xbox one for windows)")
            {
                controller_attached = true;
                keyboard = false;
            }
            else if (currentControllers[i] == "wireless controller")
            {
                controller_attached = true;
                keyboard = false;
            }

            else if (currentControllers[i] == string.Empty)
            {
                ccCount--;
            }
            else{
                controller_attached = true;
            }
        }
    }
}
