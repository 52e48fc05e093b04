/*
 * Runs in-app purchasing through Unity IAP. It registers three consumable coin packs and seven
 * non-consumable products, fills price labels when the store initializes, and turns UI requests
 * into store purchases. Each completed purchase is routed to the pg or ui object by message. The
 * store controller and extension provider are static, so once initialization succeeds, later
 * instances reuse it. The buy methods show a native preloader, and the store callbacks
 * (ProcessPurchase, OnPurchaseFailed, OnInitializeFailed and the restore completion) hide it.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class Purchaser : MonoBehaviour, IStoreListener {
	/// <summary>
	/// Static and assigned only in OnInitialized; null means initialization has not finished or has
	/// failed.
	/// </summary>
	private static IStoreController m_StoreController;
	private static IExtensionProvider m_StoreExtensionProvider;
	public GameObject pg;
	public GameObject ui;
	/// <summary>
	/// Coin amounts sent to pg with buyCoins when the matching pack is bought; for example, a tier
	/// 2 purchase sends 2500.
	/// </summary>
	public int coin_tier_1 = 1000;
	public int coin_tier_2 = 2500;
	public int coin_tier_3 = 10000;
	/// <summary>
	/// OnInitialized writes indexes 0 to 5 in the order tier 1, tier 2, tier 3, remove ads, coin
	/// doubler, unlock all, so this array needs at least six entries.
	/// </summary>
	public Text[] price_labels;
	public GameObject[] Robots;

	public static string kProductIDConsumable =  "consumable";
	public static string kProductIDNonConsumable =  "nonconsumable";
	/// <summary>
	/// These ids must match the ids configured in the stores, and ProcessPurchase compares them
	/// ordinally, so case matters.
	/// </summary>
	public static string iap_coin_tier1 = "cb_iap_coins_tier_1";
	public static string iap_coin_tier2 = "cb_iap_coins_tier_2";
	public static string iap_coin_tier3 = "cb_iap_coins_tier_3";
	public static string iap_remove_ads = "cb_iap_remove_ads";
	public static string iap_coin_doubler = "cb_iap_coin_doubler";
	public static string iap_unlock_all = "cb_iap_unlock_all";
	public static string iap_robot_1 = "cb_iap_robot_1";
    public static string iap_robot_2 = "cb_iap_robot_2";
    public static string iap_robot_3 = "cb_iap_robot_3";
    public static string iap_robot_4 = "cb_iap_robot_4";

	private static System.Action<bool> gr;

	void Start()
	{
		// Skips initialization when an earlier instance already holds the static controller.
		if (m_StoreController == null)
		{
			InitializePurchasing();
		}
	}

	public void InitializePurchasing() 
	{
		if (IsInitialized())
		{
			return;
		}

		// The product type matters: consumables can be bought again and again, while
		// non-consumables are owned once and can be restored.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		builder.AddProduct(iap_coin_tier1, ProductType.Consumable);
		builder.AddProduct(iap_coin_tier2, ProductType.Consumable);
		builder.AddProduct(iap_coin_tier3, ProductType.Consumable);
		builder.AddProduct(iap_coin_doubler, ProductType.NonConsumable);
		builder.AddProduct(iap_remove_ads, ProductType.NonConsumable);
		builder.AddProduct(iap_unlock_all, ProductType.NonConsumable);
		builder.AddProduct(iap_robot_1, ProductType.NonConsumable);
		builder.AddProduct(iap_robot_2, ProductType.NonConsumable);
		builder.AddProduct(iap_robot_3, ProductType.NonConsumable);
		builder.AddProduct(iap_robot_4, ProductType.NonConsumable);

		// Initialization is asynchronous; the result arrives in OnInitialized or
		// OnInitializeFailed on this instance.
		UnityPurchasing.Initialize(this, builder);
	}


	private bool IsInitialized()
	{
		// Both references are assigned together in OnInitialized, so this check matches that
		// single point.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	public void BuyConsumable(string type)
	{
		// Maps a UI type string to a product id; any other string starts no purchase, but the
		// preloader below is still shown.
		if (type == "tier1") {
			BuyProductID (iap_coin_tier1);
		} else if (type == "tier2") {
			BuyProductID (iap_coin_tier2);
		} else if (type == "tier3") {
			BuyProductID (iap_coin_tier3);
		}
		// The preloader is hidden later by ProcessPurchase or OnPurchaseFailed when the store
		// answers.
		IOSNativeUtility.ShowPreloader();
	}
	public void BuyNonConsumable(string type)
	{
		if (type == "remove_ads") {
			BuyProductID (iap_remove_ads);
		} else if (type == "coin_doubler") {
			BuyProductID (iap_coin_doubler);
		} else if (type == "unlock_all") {
			BuyProductID (iap_unlock_all);
		} else if (type == "robot_1") {
			BuyProductID (iap_robot_1);
		}else if (type == "robot_2") {
			BuyProductID (iap_robot_2);
		}else if (type == "robot_3") {
			BuyProductID (iap_robot_3);
		}else if (type == "robot_4") {
			BuyProductID (iap_robot_4);
		}
		IOSNativeUtility.ShowPreloader();
	}

	void BuyProductID(string productId)
	{
		if (IsInitialized())
		{
			// WithID returns null for an id not in the configured catalog, and availableToPurchase
			// is false for products the store did not return.
			Product product = m_StoreController.products.WithID(productId);

			if (product != null && product.availableToPurchase)
			{
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				// Asynchronous; the outcome arrives in ProcessPurchase or OnPurchaseFailed.
				m_StoreController.InitiatePurchase(product);
			}
			else
			{
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		else
		{
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}
	}
		
	public void RestorePurchases()
	{
		// When the store is not ready, this only starts initialization and returns without
		// restoring, so the caller must call again after OnInitialized.
		if (!IsInitialized())
		{
			InitializePurchasing();
			return;
		}
		
		// Only Apple platforms get an explicit restore; everywhere else the preloader is just
		// hidden.
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			Debug.Log("RestorePurchases started ...");
			// iOS- specific:IOS  StoreKit restore purchase implementation
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			// Restored transactions are delivered through ProcessPurchase; this callback only
			// hides the preloader, whatever the result.
			apple.RestoreTransactions((result) => {
				IOSNativeUtility.HidePreloader();
			});
		}
		else
		{
			IOSNativeUtility.HidePreloader();
		}
	}

	//  
	// --- IStoreListener
	//

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		
		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;

		// Each WithID here relies on the id having been added in InitializePurchasing; a missing
		// product would throw on .metadata.
		price_labels[0].text = m_StoreController.products.WithID(iap_coin_tier1).metadata.localizedPriceString;
		price_labels[1].text = m_StoreController.products.WithID(iap_coin_tier2).metadata.localizedPriceString;
		price_labels[2].text = m_StoreController.products.WithID(iap_coin_tier3).metadata.localizedPriceString;
		price_labels[3].text = m_StoreController.products.WithID(iap_remove_ads).metadata.localizedPriceString;
		price_labels[4].text = m_StoreController.products.WithID(iap_coin_doubler).metadata.localizedPriceString;
		price_labels[5].text = m_StoreController.products.WithID(iap_unlock_all).metadata.localizedPriceString;

		// Each setPrice message carries only a price string, so pg can tell robots 1 to 4 apart
		// only by arrival order; SendMessage is synchronous, so that order is fixed.
		pg.SendMessage("setPrice",  m_StoreController.products.WithID(iap_robot_1).metadata.localizedPriceString);
		pg.SendMessage("setPrice",  m_StoreController.products.WithID(iap_robot_2).metadata.localizedPriceString);
        pg.SendMessage("setPrice", m_StoreController.products.WithID(iap_robot_3).metadata.localizedPriceString);
        pg.SendMessage("setPrice", m_StoreController.products.WithID(iap_robot_4).metadata.localizedPriceString);
    }


	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);

		// The controller stays null after a failure, so the next Purchaser Start tries
		// initialization again.
		IOSNativeUtility.HidePreloader();
	}


	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
		// Hidden first, so every delivered purchase closes the preloader, including unrecognised
		// ones.
		IOSNativeUtility.HidePreloader();
		int tracking=0;
		// A consumable product has been purchased by this user.
		if (String.Equals(args.purchasedProduct.definition.id, iap_coin_tier1, StringComparison.Ordinal))
		{
		// Coin packs go to pg with the amount from the matching inspector field.
		pg.SendMessage("buyCoins",coin_tier_1);
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			tracking=(109);
		}
		// A consumable product has been purchased by this user.
		else if (String.Equals(args.purchasedProduct.definition.id, iap_coin_tier2, StringComparison.Ordinal))
		{
			pg.SendMessage("buyCoins",coin_tier_2);
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			tracking=(229);
		}
		// A consumable product has been purchased by this user.
		else if (String.Equals(args.purchasedProduct.definition.id, iap_coin_tier3, StringComparison.Ordinal))
		{
			pg.SendMessage("buyCoins",coin_tier_3);
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			tracking=(349);
		}
		else if (String.Equals(args.purchasedProduct.definition.id, iap_remove_ads, StringComparison.Ordinal))
		{
			// On iOS a restore replays owned non-consumables through this method, so removeAds,
			// enableCoinDoubler, unlockAll and robotBought can arrive again for an item already
			// owned.
			ui.SendMessage("removeAds");
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			tracking=(349);
		}
		else if (String.Equals(args.purchasedProduct.definition.id, iap_coin_doubler, StringComparison.Ordinal))
		{
			ui.SendMessage("enableCoinDoubler");
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			tracking=(349);
		}
		else if (String.Equals(args.purchasedProduct.definition.id, iap_unlock_all, StringComparison.Ordinal))
		{
			ui.SendMessage("unlockAll");
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			tracking=(1099);
		}
		// Or ... a non-consumable product has been purchased by this user.
		else if (String.Equals(args.purchasedProduct.definition.id, iap_robot_1, StringComparison.Ordinal))
		{
			// Robot purchases send the robot's number, 1 to 4, to pg.
			pg.SendMessage("robotBought",1);
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			tracking=(229);
		}
		else if (String.Equals(args.purchasedProduct.definition.id, iap_robot_2, StringComparison.Ordinal))
		{
			pg.SendMessage("robotBought",2);
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			tracking=(229);
		}
		else if (String.Equals(args.purchasedProduct.definition.id, iap_robot_3, StringComparison.Ordinal))
		{
			pg.SendMessage("robotBought",3);
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			tracking=(229);
		}
		else if (String.Equals(args.purchasedProduct.definition.id, iap_robot_4, StringComparison.Ordinal))
		{
			pg.SendMessage("robotBought",4);
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			tracking=(229);
		}
		else 
		{
			// Unknown ids are only logged; no message is sent, yet the purchase is still reported
			// complete below.
			Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}
		
		// Return a flag indicating whether this product has completely been received, or if the application needs 
		// to be reminded of this purchase at next app launch. Is useful when saving purchased products to the cloud, 
		// and when that save is delayed.
		return PurchaseProcessingResult.Complete;
	}


	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
		// Hides the preloader shown by the buy methods; apart from the log, nothing else hears of
		// the failure.
		IOSNativeUtility.HidePreloader();
		// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
		// this reason with the user to guide their troubleshooting actions.
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

	}

}
