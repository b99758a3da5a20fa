// Stand-in for Unity IAP (no store, no payment): lists the configured products; every purchase is declined.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending
	}

	public enum PurchaseFailureReason
	{
		PaymentDeclined
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable
	}

	public static class AppleAppStore
	{
		public const string Name = "AppleAppStore";
	}

	public static class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	public class IDs : IEnumerable
	{
		readonly Dictionary<string, string> ids = new();

		public void Add(string id, params string[] stores)
		{
			foreach (var store in stores)
			{
				ids[store] = id;
			}
		}

		internal string Get(string store)
		{
			return ids.GetValueOrDefault(store);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return ids.GetEnumerator();
		}
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs = null)
		{
			// Only the GooglePlay ID is used, falling back to the product ID; Unity IAP picks the
			// ID of the active store.
			products.Add(new ProductDefinition(id, storeIDs?.Get(GooglePlay.Name) ?? id, type));
			return this;
		}
	}

	public class ProductDefinition
	{
		public ProductDefinition(string id, string storeSpecificId, ProductType type)
		{
			this.id = id;
			this.storeSpecificId = storeSpecificId;
			this.type = type;
		}

		public string id { get; }
		public string storeSpecificId { get; }
		public ProductType type { get; }
	}

	public class Product
	{
		public Product(string id) : this(new ProductDefinition(id, id, ProductType.NonConsumable))
		{
		}

		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
		}

		public ProductDefinition definition { get; }
		public bool availableToPurchase => true;
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new();

		public Product WithID(string id)
		{
			return all.Find(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}

		public Product purchasedProduct { get; }
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : class;
	}

	public interface IAppleExtensions
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store(listener);
			foreach (var definition in builder.products)
			{
				store.products.all.Add(new Product(definition));
			}
			// Initialization completes at once and never fails here; in Unity IAP it is
			// asynchronous and can end in OnInitializeFailed.
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			readonly IStoreListener listener;

			public Store(IStoreListener listener)
			{
				this.listener = listener;
			}

			public ProductCollection products { get; } = new ProductCollection();

			public void InitiatePurchase(Product product)
			{
				// Every purchase is declined here; Unity IAP starts the store's purchase flow.
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}

			public T GetExtension<T>() where T : class
			{
				return this as T;
			}

			public void RestoreTransactions(Action<bool> callback)
			{
				// Reports success at once without restoring anything, so ProcessPurchase is never
				// called.
				callback(true);
			}
		}
	}
}
