/*
 * Loads and shows Tapdaq interstitial and rewarded videos, and pays out rewards when a rewarded
 * video is validated. Start initializes the ad manager, hooks remote settings and requests every
 * ad placement. The Tapdaq callbacks are attached only while the component is enabled. Each
 * placement is reloaded after use so the next request finds one loading or ready, and every reward
 * starts the cooldown coroutine on cbs.
 */
using UnityEngine;
using Tapdaq;
using GameAnalyticsSDK;

public class Ads : MonoBehaviour {

   public GameObject ui, pg;
   public cbSystemManager cbs;
   public rechargeManager rm;

   /// <summary>
   /// Used until remote settings arrive; HandleRemoteUpdate replaces it, falling back to 75 when
   /// the key is absent.
   /// </summary>
   float ads_cooldown = 120f;

   bool cross_promo = true;
	void Start(){

        AdManager.Init();

        RemoteSettings.Updated += HandleRemoteUpdate;

        loadAds();

   }

   void HandleRemoteUpdate (){

         ads_cooldown = RemoteSettings.GetFloat("AD_Cooldown", 75f);
         cross_promo = RemoteSettings.GetBool("CrossPromo", true);

         // Forwards the cooldown to the UI object by message, so that object needs a
         // setAdsCooldown method.
         ui.SendMessage("setAdsCooldown", ads_cooldown);
 
   }


    void OnEnable()
    {
        TDCallbacks.RewardVideoValidated += OnRewardVideoValidated;
        TDCallbacks.AdAvailable += OnAdAvailable;
        TDCallbacks.TapdaqConfigLoaded += OnTapdaqConfigLoaded;
        TDCallbacks.AdClosed += OnAdClosed;
    }

    void OnDisable()
    {
        TDCallbacks.RewardVideoValidated -= OnRewardVideoValidated;
        TDCallbacks.AdAvailable -= OnAdAvailable;
        TDCallbacks.TapdaqConfigLoaded -= OnTapdaqConfigLoaded;
        TDCallbacks.AdClosed -= OnAdClosed;
    }

    /// <summary>
    /// Only video closes trigger a reload and an analytics event; rewarded placements are reloaded
    /// after validation instead.
    /// </summary>
    private void OnAdClosed(TDAdEvent e)
    {
        if(e.IsVideoEvent())
        {
            AdManager.LoadVideo("video");

            GameAnalytics.NewDesignEvent("Ads : Video");
        }

    }

    private void OnTapdaqConfigLoaded()
    {
        loadAds();
    }

    private void OnAdAvailable(TDAdEvent e)
    {

    }

    /// <summary>
    /// The placement tags here must match the tags checked in OnRewardVideoValidated.
    /// </summary>
    void loadAds(){
        AdManager.LoadVideo("video");

        AdManager.LoadRewardedVideo("coins");
        AdManager.LoadRewardedVideo("double");
        AdManager.LoadRewardedVideo("recharge");

    }

    public void showVideoAd(){

         AdManager.ShowVideo("video");

         print("show video ad.");
    }


    public void showRewardedAd(string aid){

        if(AdManager.IsRewardedVideoReady(aid))
            AdManager.ShowRewardVideo(aid);
        else{

            AdManager.LoadRewardedVideo(aid);
            AdManager.ShowRewardVideo(aid);
        }
    
    }

    /// <summary>
    /// Each known tag grants its reward, starts the cooldown, logs an event and reloads that same
    /// tag. Any tag other than coins, double or recharge grants nothing.
    /// </summary>
    private void OnRewardVideoValidated(TDVideoReward videoReward)
    {
        
        if(videoReward.Tag == "coins"){

             pg.SendMessage("watchAdCoins");
             StartCoroutine(cbs.startAdCoolDown());
             GameAnalytics.NewDesignEvent("Ads : Rewarded Video : Watch Ad Coins");

             AdManager.LoadRewardedVideo("coins");

        }else if(videoReward.Tag == "double"){
            pg.SendMessage("doubleCoins");
            StartCoroutine(cbs.startAdCoolDown());
            GameAnalytics.NewDesignEvent("Ads : Rewarded Video : Double Coins");

            AdManager.LoadRewardedVideo("double");

        }else if(videoReward.Tag == "recharge"){

            rm.rechargeEnergy("ad");

            StartCoroutine(cbs.startAdCoolDown());
            GameAnalytics.NewDesignEvent("Ads : Rewarded Video : Recharge");
            AdManager.LoadRewardedVideo("recharge");
        }

    }

    public void testAds(){

        AdManager.LaunchMediationDebugger();
    }
}
