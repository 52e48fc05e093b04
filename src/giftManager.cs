/*
 * Runs a free gift on a timer of maxTime seconds. checkFreeGift reads the first-gift flag and the
 * stored timestamp from PlayerPrefs, then either starts the countdown or shows the gift as ready.
 * reduceGiftTime calls itself once a second through Invoke and updates an HH:MM:SS label until the
 * count reaches zero. openGift plays the crate animation, and the showGift coroutine picks the
 * reward, stores the current time as the new timestamp and schedules a notification. The
 * notification popup methods save the player's choice under "cbs_set_notification".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class giftManager : MonoBehaviour
{
    public GameObject[] gift_objs;
    public Text gift_time_label;
    /// <summary>
    /// 43200 seconds is 12 hours.
    /// </summary>
    public int maxTime = 43200;
    public int gift_timer;
    public DateTime lastTime;
    public DateTime currentTime;
    public int timeCount;

    public bool first_gift = false;
    public bool gift_ready;

    public GameObject notification_popup;
    public progressController pg;

    public Notifications mh;

    public GameObject gift_popup;
    public GameObject crate_scene;
    public GameObject crate_obj;
    public RenderTexture crateTexture;
    public GameObject giftExplosion;

    public string hours_s;
    public string minutes_s;
    public string seconds_s;

    /// <summary>
    /// Cancels any pending tick first so repeated calls never leave two countdowns running.
    /// </summary>
    public void checkFreeGift()
    {
        CancelInvoke("reduceGiftTime");

        //Check if it's the first time starting
        if (PlayerPrefs.GetInt("crashbots_first_gift") == 0)
        {
            first_gift = true;
        }
        else
        {
            first_gift = false;
        }

        // Stays 0 when no timestamp is stored, which makes timeCount equal maxTime.
        int curTime = 0;

        //Check if there is an actual timestamp
        if (PlayerPrefs.GetString("crashbots_gift_timer") != string.Empty)
        {
            //Convert timestamp string to DateTime
            var playerLastPlayed = Convert.ToInt64(PlayerPrefs.GetString("crashbots_gift_timer"));
            // The stored value is the DateTime.ToBinary string written by resetGiftTimer.
            lastTime = DateTime.FromBinary(playerLastPlayed);

            //Get the total seconds between the stored timestamp and current time
            curTime = (int)DateTime.Now.Subtract(lastTime).TotalSeconds;
        }

        //Calculate remaining time
        timeCount = maxTime - curTime;

        //Gift not ready yet, start the countdown
        if (curTime < maxTime && !first_gift)
        {
            // Example: a timestamp 3 hours old gives curTime 10800 and timeCount 32400, so the
            // countdown shows. A first gift, or a timestamp 12 or more hours old, makes the gift
            // ready at once.
            gift_objs[0].SetActive(false);
            gift_objs[1].SetActive(true);

            // reduceGiftTime decrements before it displays, so the first label shows timeCount
            // minus one.
            reduceGiftTime();

            gift_ready = false;
        }

        //Gift ready
        else
        {
            gift_objs[0].SetActive(true);
            gift_objs[1].SetActive(false);
            gift_ready = true;
        }
    }

    public void openGift()
    {
        if (gift_ready)
        {
            // A second tap while the gift opens finds it taken.
            gift_ready = false;
            // Written here as well as in showGift, so the first gift is marked used as soon as it
            // is opened.
            PlayerPrefs.SetInt("crashbots_first_gift", 1);
            gift_popup.SetActive(true);
            gift_popup.GetComponent<Animator>().Play("showUnlock", -1, 0);
            crate_scene.SetActive(true);
            pg.pieces_obj.SetActive(false);
            crate_obj.SetActive(true);

            crate_obj.GetComponent<Animator>().Play("showCratePop", -1, 0);

            // The reward is chosen inside showGift, after the 1.9 second crate animation.
            StartCoroutine(showGift());
        }
        else
        {
            pg.showErrorPopup("COME BACK AT A LATER TIME TO RECEIVE YOUR FREE DAILY GIFT!");
        }
    }

    /// <summary>
    /// Timeline: 1.9 s to the explosion, 0.25 s to hiding the popup, then the reward, then 1.5 s
    /// before closing. hideGiftPopup is false while a robot part is being awarded, which leaves
    /// crate_scene active afterwards.
    /// </summary>
    public IEnumerator showGift()
    {
        yield return new WaitForSeconds(1.9f);
        giftExplosion.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        gift_popup.GetComponent<Animator>().Play("hideUnlock", -1, 0);

        bool hideGiftPopup = true;

        //First gift: a toy part if it is missing, otherwise 250 coins
        if (first_gift)
        {
            gift_ready = false;
            PlayerPrefs.SetInt("crashbots_first_gift", 1);
            // The first gift checks only robots[1] piece 0; if it is already found, 250 coins are
            // given instead.
            if (pg.robots[1].GetComponent<robotInfo>().pieces_found[0] == 0)
            {
                pg.collectPartUI("toy", 0);
                hideGiftPopup = false;
            }
            else
            {
                StartCoroutine(pg.showCoinsGained("+250 COINS!", 250));
            }

            resetGiftTimer();
            
        }
        else
        {
            // Random.Range with ints excludes the upper bound, so chance is 0 to 5, each with
            // probability 1/6; only 0 leads to a part.
            int chance = UnityEngine.Random.Range(0, 6);

            if (chance == 0)
            {
                // Awards the first missing piece in a fixed order: "toy" (robots[1]) pieces 2, 3,
                // 0; "pig" (robots[2]) 2, 0, 3; "cannon" (robots[3]) 0, 2, 4, 5; "machine"
                // (robots[4]) 1, 2, 3, 5. If all of them are found, the final else gives coins and
                // sets hideGiftPopup back to true.
                hideGiftPopup = false;
                //toy
                if (pg.robots[1].GetComponent<robotInfo>().pieces_found[2] == 0)
                {
                    pg.collectPartUI("toy", 2);
                }
                else if (pg.robots[1].GetComponent<robotInfo>().pieces_found[3] == 0)
                {
                    pg.collectPartUI("toy", 3);
                }
                else if (pg.robots[1].GetComponent<robotInfo>().pieces_found[0] == 0)
                {
                    pg.collectPartUI("toy", 0);
                }

                //pig
                else if (pg.robots[2].GetComponent<robotInfo>().pieces_found[2] == 0)
                {
                    pg.collectPartUI("pig", 2);
                }
                else if (pg.robots[2].GetComponent<robotInfo>().pieces_found[0] == 0)
                {
                    pg.collectPartUI("pig", 0);
                }
                else if (pg.robots[2].GetComponent<robotInfo>().pieces_found[3] == 0)
                {
                    pg.collectPartUI("pig", 3);
                }

                //cannon
                else if (pg.robots[3].GetComponent<robotInfo>().pieces_found[0] == 0)
                {
                    pg.collectPartUI("cannon", 0);
                }
                else if (pg.robots[3].GetComponent<robotInfo>().pieces_found[2] == 0)
                {
                    pg.collectPartUI("cannon", 2);
                }
                else if (pg.robots[3].GetComponent<robotInfo>().pieces_found[4] == 0)
                {
                    pg.collectPartUI("cannon", 4);
                }
                else if (pg.robots[3].GetComponent<robotInfo>().pieces_found[5] == 0)
                {
                    pg.collectPartUI("cannon", 5);
                }

                //machine
                else if (pg.robots[4].GetComponent<robotInfo>().pieces_found[1] == 0)
                {
                    pg.collectPartUI("machine", 1);
                }
                else if (pg.robots[4].GetComponent<robotInfo>().pieces_found[2] == 0)
                {
                    pg.collectPartUI("machine", 2);
                }
                else if (pg.robots[4].GetComponent<robotInfo>().pieces_found[3] == 0)
                {
                    pg.collectPartUI("machine", 3);
                }
                else if (pg.robots[4].GetComponent<robotInfo>().pieces_found[5] == 0)
                {
                    pg.collectPartUI("machine", 5);
                }

                else
                {
                    //coins
                    StartCoroutine(pg.showCoinsGained("+250 COINS!", 250));
                    hideGiftPopup = true;
                }
            }
            else if (chance == 1)
            {
                StartCoroutine(pg.showCoinsGained("+100 COINS!", 200));
            }
            else if (chance == 2)
            {
                StartCoroutine(pg.showCoinsGained("+150 COINS!", 250));
            }
            else if (chance == 3)
            {
                StartCoroutine(pg.showCoinsGained("+200 COINS!", 300));
            }
            else if (chance == 4)
            {
                StartCoroutine(pg.showCoinsGained("+250 COINS!", 400));
            }
            else
            {
                StartCoroutine(pg.showCoinsGained("+300 COINS!", 500));
            }

            // The timer restarts as soon as the reward is chosen, before the 1.5 second wait.
            resetGiftTimer();
        }

        yield return new WaitForSeconds(1.5f);

        gift_popup.SetActive(false);
        giftExplosion.SetActive(false);

        // Coin rewards hide the crate scene, release its render texture and always schedule a
        // notification. Part rewards keep the scene and schedule one only if the player chose
        // "yes".
        if (hideGiftPopup)
        {
            crate_scene.SetActive(false);
            crateTexture.Release();

            mh.setNotification();
        }
        else if(PlayerPrefs.GetString("cbs_set_notification") == "yes")
        {
            mh.setNotification();
        }     
    }

    public void showNotificationPopup()
    {
        notification_popup.SetActive(true);
        notification_popup.GetComponent<Animator>().Play("showUnlock", -1, 0);
        // Registers the popup as active with the navigation manager, then setPopupButtonState(7)
        // runs as a coroutine.
        gameController.ggc.nm.active_popup = "notification";

        StartCoroutine(pg.sm.gc.nm.setPopupButtonState(7));
    }

    /// <summary>
    /// Clears first_gift either way. push true saves "yes", asks for notification permission and
    /// schedules a notification; false saves "no". btns[22] becomes the selected UI object so that
    /// controller navigation has a target.
    /// </summary>
    public void hideNotificationPopup(bool push)
    {
        first_gift = false;

        if(push)
        {
            PlayerPrefs.SetString("cbs_set_notification", "yes");
            mh.askNotifcationPermission();
            mh.setNotification();

        }
        else
        {
            PlayerPrefs.SetString("cbs_set_notification", "no");
        }

        notification_popup.GetComponent<Animator>().Play("hideUnlock", -1, 0);
        EventSystem.current.SetSelectedGameObject(pg.sm.gc.nm.btns[22]);
        StartCoroutine(disableNotificationPopup());
    }

    public IEnumerator disableNotificationPopup()
    {
        yield return new WaitForSeconds(0.5f);
        notification_popup.SetActive(false);
        // Runs after the popup is disabled, whatever the player chose.
        mh.setNotification();
    }

    public void reduceGiftTime()
    {
        CancelInvoke("reduceGiftTime");
        timeCount--;

        // Example: timeCount 3725 becomes 3724, giving hours 1, mins floor(124/60) = 2 and secs
        // 124 - 120 = 4, which shows as "01:02:04".
        float hours;
        float mins;
        float secs;

        //convert current count into hours, minutes, and seconds
        hours = Mathf.Floor(timeCount / 3600);
        mins = Mathf.Floor((timeCount - hours * 3600) / 60);
        secs = timeCount - hours * 3600 - mins * 60;

        //add a leading 0 if a number has only 1 digit
        if (hours < 10)
        {
            hours_s = "0" + hours;
        }
        else
        {
            hours_s = "" + hours;
        }

        if (mins < 10)
        {
            minutes_s = "0" + mins;
        }
        else
        {
            minutes_s = "" + mins;
        }

        if (secs < 10)
        {
            seconds_s = "0" + secs;
        }
        else
        {
            seconds_s = "" + secs;
        }

        gift_time_label.text = hours_s + ":" + minutes_s + ":" + seconds_s;

        // Reschedules itself one second later while time remains; at zero it shows the gift as
        // ready.
        if (timeCount > 0)
        {
            Invoke("reduceGiftTime", 1f);
        }
        else
        {
            gift_objs[0].SetActive(true);
            gift_objs[1].SetActive(false);
            gift_ready = true;
        }
    }

    public void resetGiftTimer()
    {
        // Saved as a ToBinary string, which checkFreeGift converts back with FromBinary.
        PlayerPrefs.SetString("crashbots_gift_timer", System.DateTime.Now.ToBinary().ToString());

        timeCount = maxTime;
        gift_objs[0].SetActive(false);
        gift_objs[1].SetActive(true);

        gift_ready = false;
        reduceGiftTime();
    }
}
