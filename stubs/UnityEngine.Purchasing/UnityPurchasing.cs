// Stand-in for Unity IAP, UnityEngine.Purchasing (no store here): initialising hands the listener a
// store holding the products the game added, with their prices; a purchase answers unpaid
// (OnPurchaseFailed) on the next frame, as a store answers later, and a restore restores nothing. Only a
// test's own call, UnityPurchasing.testPurchase, makes a purchase go through to ProcessPurchase.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }

	public enum PurchaseProcessingResult { Complete }

	public enum PurchaseFailureReason { PaymentDeclined }

	/// <summary>Initialising never fails here.</summary>
	public enum InitializationFailureReason { }

	public interface IPurchasingModule { }

	public class StandardPurchasingModule : IPurchasingModule
	{
		StandardPurchasingModule() { }

		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal List<string> ids = new List<string>();

		ConfigurationBuilder() { }

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			ids.Add(id);
			return this;
		}
	}

	public class ProductDefinition
	{
		internal ProductDefinition(string id) { this.id = storeSpecificId = id; }

		public string id { get; }

		public string storeSpecificId { get; }
	}

	public class ProductMetadata
	{
		internal ProductMetadata(string price) { localizedPriceString = price; }

		public string localizedPriceString { get; }
	}

	public class Product
	{
		// The store's catalogue: the game's products at the prices its own tracking values in
		// Purchaser.ProcessPurchase give (euro cents). Any other id is not on sale.
		static Dictionary<string, string> prices = new Dictionary<string, string>
		{
			{ "cb_iap_coins_tier_1", "€1.09" },
			{ "cb_iap_coins_tier_2", "€2.29" },
			{ "cb_iap_coins_tier_3", "€3.49" },
			{ "cb_iap_remove_ads", "€3.49" },
			{ "cb_iap_coin_doubler", "€3.49" },
			{ "cb_iap_unlock_all", "€10.99" },
			{ "cb_iap_robot_1", "€2.29" },
			{ "cb_iap_robot_2", "€2.29" },
			{ "cb_iap_robot_3", "€2.29" },
			{ "cb_iap_robot_4", "€2.29" },
		};

		internal Product(string id)
		{
			definition = new ProductDefinition(id);
			availableToPurchase = prices.ContainsKey(id);
			metadata = new ProductMetadata(availableToPurchase ? prices[id] : "");
		}

		public ProductDefinition definition { get; }

		public ProductMetadata metadata { get; }

		public bool availableToPurchase { get; }
	}

	public class ProductCollection
	{
		internal List<Product> all = new List<Product>();

		internal ProductCollection() { }

		public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }

		public Product purchasedProduct { get; }
	}

	public interface IStoreController
	{
		ProductCollection products { get; }

		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>();
	}

	public interface IAppleExtensions
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);

		void OnInitializeFailed(InitializationFailureReason error);

		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);

		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public static class UnityPurchasing
	{
		/// <summary>Answers at once: OnInitialized with a store holding the products the builder added.</summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store { listener = listener };
			foreach (string id in builder.ids) store.products.all.Add(new Product(id));
			EngineHost.print("[store] initialised with " + builder.ids.Count + " products");
			listener.OnInitialized(store, store);
		}

		/// <summary>Test-only: the one way a purchase goes through. The store tells the given listener
		/// (the game's Purchaser) that the product was paid for, and returns its answer.</summary>
		internal static PurchaseProcessingResult testPurchase(IStoreListener listener, string productId)
		{
			EngineHost.print("[store] purchase " + productId + " paid (a test's call)");
			return listener.ProcessPurchase(new PurchaseEventArgs(new Product(productId)));
		}
	}

	class Store : IStoreController, IExtensionProvider, IAppleExtensions
	{
		internal IStoreListener listener;

		public ProductCollection products { get; } = new ProductCollection();

		// The answer comes on the next frame, run by the listener (the game's Purchaser) as a coroutine.
		public void InitiatePurchase(Product product) { EngineHost.startCoroutine((MonoBehaviour)listener, unpaid(product)); }

		IEnumerator unpaid(Product product)
		{
			yield return null;
			EngineHost.print("[store] purchase " + product.definition.id + " asked: not paid");
			listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
		}

		public T GetExtension<T>() { return this is T extension ? extension : default(T); }

		public void RestoreTransactions(Action<bool> callback)
		{
			EngineHost.print("[store] restore purchases: nothing to restore");
			callback(true);
		}
	}
}
