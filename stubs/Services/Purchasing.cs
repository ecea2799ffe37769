// Stand-in for Unity IAP (the billing service). The store answers unpaid: every purchase is declined
// and a restore finds nothing. Only a test may build a purchase itself (new PurchaseEventArgs(product)).
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// Only NonConsumable is defined here; Unity's ProductType also has Consumable and
	/// Subscription.
	/// </summary>
	public enum ProductType { NonConsumable }

	public enum InitializationFailureReason { PurchasingUnavailable }

	public enum PurchaseFailureReason { PaymentDeclined, ProductUnavailable }

	public enum PurchaseProcessingResult { Complete, Pending }

	public class ProductDefinition
	{
		public string id { get; private set; }
		public ProductType type { get; private set; }

		public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }

		public Product(string id, ProductType type) { definition = new ProductDefinition(id, type); }

		public override string ToString() { return definition.id; }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
	}

	public interface IStoreController
	{
		void InitiatePurchase(string productId);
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
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<Product> products = new List<Product>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new Product(id, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			// OnInitialized runs before Initialize returns and OnInitializeFailed is never called,
			// while real Unity IAP answers later, once the store replies, and may fail.
			Debug.Log("[IAP] store initialized, products: " + string.Join(", ", builder.products));
			var store = new Store(listener, builder.products);
			listener.OnInitialized(store, store);
		}

		private class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			private readonly IStoreListener mListener;
			private readonly List<Product> mProducts;

			public Store(IStoreListener listener, List<Product> products) { mListener = listener; mProducts = products; }

			public T GetExtension<T>() { return (T)(object)this; }

			public void InitiatePurchase(string productId)
			{
				var product = mProducts.Find(p => p.definition.id == productId);
				var reason = product == null ? PurchaseFailureReason.ProductUnavailable : PurchaseFailureReason.PaymentDeclined;
				Debug.Log("[IAP] purchase of " + productId + " failed: " + reason + " (unpaid)");
				mListener.OnPurchaseFailed(product, reason);
			}

			/// <summary>The restore runs and finds no purchase to give back.</summary>
			public void RestoreTransactions(Action<bool> callback)
			{
				Debug.Log("[IAP] restore: no purchases to restore");
				callback(true);
			}
		}
	}
}
