// Stand-in for the engine's purchasing API (UnityEngine.Purchasing, Unity IAP). A stand-in, not the real
// API: billing is plain and answers unpaid. Initialize calls back OnInitialized at once with a controller
// holding the products added; every purchase answers OnPurchaseFailed(PaymentDeclined); restore answers false.
// A completed purchase is only made by a test's own call: new PurchaseEventArgs(product) given to
// listener.ProcessPurchase (Product and ProductDefinition have public constructors for that).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }

	public enum PurchaseProcessingResult { Complete, Pending }

	public enum PurchaseFailureReason
	{
		PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid,
		UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown
	}

	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public interface IStoreListener
	{
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
		void InitiatePurchase(string productId);
	}

	public interface IStoreExtension { }

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IPurchasingModule { }

	public class StandardPurchasingModule : IPurchasingModule
	{
		private static StandardPurchasingModule _instance;

		public static StandardPurchasingModule Instance()
		{
			if (_instance == null)
				_instance = new StandardPurchasingModule();
			return _instance;
		}
	}

	public static class AppleAppStore { public const string Name = "AppleAppStore"; }

	public static class GooglePlay { public const string Name = "GooglePlay"; }

	// Store-specific ids of a product: id per store name.
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		private readonly Dictionary<string, string> _ids = new Dictionary<string, string>();

		public void Add(string id, params string[] stores)
		{
			foreach (string store in stores)
				_ids[store] = id;
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return _ids.GetEnumerator(); }

		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class ProductDefinition
	{
		public ProductDefinition(string id, string storeSpecificId, ProductType type)
		{
			this.id = id;
			this.storeSpecificId = storeSpecificId;
			this.type = type;
		}

		public ProductDefinition(string id, ProductType type) : this(id, id, type) { }

		public string id { get; private set; }
		public string storeSpecificId { get; private set; }
		public ProductType type { get; private set; }
	}

	public class Product
	{
		public Product(ProductDefinition definition, bool availableToPurchase = true)
		{
			this.definition = definition;
			this.availableToPurchase = availableToPurchase;
		}

		public ProductDefinition definition { get; private set; }
		public bool availableToPurchase { get; private set; }
	}

	public class ProductCollection
	{
		private readonly List<Product> _products;

		public ProductCollection(List<Product> products)
		{
			_products = products;
		}

		public Product WithID(string id)
		{
			return _products.Find(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}

		public Product purchasedProduct { get; private set; }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> Definitions = new List<ProductDefinition>();

		private ConfigurationBuilder() { }

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			// The modules are ignored here. In Unity they decide which store the products are
			// bought from.
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			return AddProduct(id, type, null);
		}

		// The store-specific id is the one given for the first store, else the id itself.
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			string storeSpecificId = id;
			if (storeIDs != null)
			{
				foreach (KeyValuePair<string, string> pair in storeIDs)
				{
					// Unity instead takes the id listed for the store the app is running on.
					storeSpecificId = pair.Value;
					break;
				}
			}
			Definitions.RemoveAll(d => d.id == id);
			Definitions.Add(new ProductDefinition(id, storeSpecificId, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			List<Product> products = new List<Product>();
			foreach (ProductDefinition definition in builder.Definitions)
				products.Add(new Product(definition));
			// An empty builder still gets OnInitialized, with no products. Unity calls
			// OnInitializeFailed with NoProductsAvailable when no product can be fetched.
			listener.OnInitialized(new UnpaidStoreController(listener, products), new UnpaidExtensionProvider());
		}

		private class UnpaidStoreController : IStoreController
		{
			private readonly IStoreListener _listener;
			private readonly ProductCollection _products;

			public UnpaidStoreController(IStoreListener listener, List<Product> products)
			{
				_listener = listener;
				_products = new ProductCollection(products);
			}

			public ProductCollection products { get { return _products; } }

			public void InitiatePurchase(Product product)
			{
				if (product == null)
					return;
				_listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}

			public void InitiatePurchase(string productId)
			{
				Product product = _products.WithID(productId);
				if (product == null)
					_listener.OnPurchaseFailed(new Product(new ProductDefinition(productId, ProductType.Consumable), false), PurchaseFailureReason.ProductUnavailable);
				else
					InitiatePurchase(product);
			}
		}

		private class UnpaidExtensionProvider : IExtensionProvider, IAppleExtensions
		{
			public T GetExtension<T>() where T : IStoreExtension
			{
				if (this is T)
					return (T)(object)this;
				return default(T);
			}

			public void RestoreTransactions(Action<bool> callback)
			{
				if (callback != null)
					callback(false);
			}
		}
	}
}
