// Stands in for Unity IAP (UnityEngine.Purchasing): a local store. Products initialise with
// metadata as the editor's fake store gives it; every purchase answers unpaid (failed). Only test
// code may set PaidForTests: a paid purchase then gets a Google Play style receipt and stays pending
// (held by this process for its save folder, handed back at the next initialisation) until confirmed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace UnityEngine.Purchasing {
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
	public enum PurchaseProcessingResult { Complete, Pending }

	public interface IStoreListener {
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController {
		ProductCollection products { get; }
		void InitiatePurchase(Product product, string payload);
		void ConfirmPendingPurchase(Product product);
	}

	public interface IStoreExtension { }
	public interface IAppleExtensions : IStoreExtension {
		void RestoreTransactions(Action<bool> callback);
	}
	public interface IExtensionProvider {
		T GetExtension<T>() where T : IStoreExtension;
	}

	public class GooglePlay { public const string Name = "GooglePlay"; }
	public class AppleAppStore { public const string Name = "AppleAppStore"; }

	// Store-specific ids: enumerated as store name -> store product id.
	public class IDs : IEnumerable<KeyValuePair<string, string>> {
		readonly Dictionary<string, string> _ids = new Dictionary<string, string>();
		public void Add(string id, params string[] stores) {
			foreach (string store in stores) _ids[store] = id;
		}
		public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return _ids.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class ProductDefinition {
		public string id, storeSpecificId;
		public ProductType type;
	}

	public class ProductMetadata {
		public string localizedPriceString, localizedTitle, localizedDescription;
		/// <summary>
		/// The currencyCode and localizedPrice arguments are dropped in this stub. The real
		/// ProductMetadata exposes them as isoCurrencyCode and localizedPrice.
		/// </summary>
		public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal localizedPrice) {
			localizedPriceString = priceString; localizedTitle = title; localizedDescription = description;
		}
	}

	public class Product {
		public ProductDefinition definition;
		public ProductMetadata metadata;
		/// <summary>
		/// Every product here is available to purchase. The real store can mark a product
		/// unavailable when the store does not know its id.
		/// </summary>
		public bool availableToPurchase = true;
		public string receipt, transactionID;
		public bool hasReceipt { get { return receipt != null; } }
	}

	public class ProductCollection {
		internal List<Product> list = new List<Product>();
		public Product[] all { get { return list.ToArray(); } }
		public Product WithID(string id) { return list.FirstOrDefault(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs {
		public Product purchasedProduct;
	}

	public class StandardPurchasingModule {
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder {
		internal List<ProductDefinition> definitions = new List<ProductDefinition>();
		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs) {
			string store = Application.platform == RuntimePlatform.IPhonePlayer ? AppleAppStore.Name : GooglePlay.Name;
			string storeId = storeIDs.Where(p => p.Key == store).Select(p => p.Value).FirstOrDefault() ?? id;
			definitions.Add(new ProductDefinition { id = id, storeSpecificId = storeId, type = type });
			return this;
		}
	}

	public static class UnityPurchasing {
		// Set by tests alone: purchases then go through as paid.
		internal static bool PaidForTests;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
			Store store = new Store { listener = listener };
			foreach (ProductDefinition d in builder.definitions) {
				store.products.list.Add(new Product { definition = d, metadata = new ProductMetadata("$0.01", "Fake title for " + d.id, "Fake description", "USD", 0.01m) });
			}
			MainThread.Post(() => {
				listener.OnInitialized(store, store);
				foreach (string[] line in Store.Pending.Where(l => l[0] == Store.Save()).ToList()) {
					Product product = store.products.WithID(line[1]);
					if (product != null) store.Deliver(product, line[2], line[3]);
				}
			});
		}
	}

	class Store : IStoreController, IExtensionProvider, IAppleExtensions {
		// Pending purchases of this process: save folder, product id, transaction id, payload.
		internal static readonly List<string[]> Pending = new List<string[]>();
		public IStoreListener listener;
		public ProductCollection products { get; } = new ProductCollection();

		public void InitiatePurchase(Product product, string payload) {
			MainThread.Post(() => {
				if (!UnityPurchasing.PaidForTests) {
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
					return;
				}
				string transactionId = "GPA." + Guid.NewGuid().ToString("N");
				Pending.Add(new[] { Save(), product.definition.id, transactionId, payload ?? "" });
				Deliver(product, transactionId, payload ?? "");
			});
		}

		public void Deliver(Product product, string transactionId, string payload) {
			string json = JsonSerializer.Serialize(new Dictionary<string, object> {
				{ "orderId", transactionId }, { "packageName", Application.identifier }, { "productId", product.definition.storeSpecificId },
				{ "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() }, { "purchaseState", 0 },
				{ "developerPayload", payload }, { "purchaseToken", transactionId } });
			string receiptPayload = JsonSerializer.Serialize(new Dictionary<string, string> { { "json", json }, { "signature", "" } });
			product.transactionID = transactionId;
			product.receipt = JsonSerializer.Serialize(new Dictionary<string, string> { { "Store", GooglePlay.Name }, { "TransactionID", transactionId }, { "Payload", receiptPayload } });
			if (listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product }) == PurchaseProcessingResult.Complete) {
				ConfirmPendingPurchase(product);
			}
		}

		public void ConfirmPendingPurchase(Product product) {
			Pending.RemoveAll(l => l[2] == product.transactionID);
		}

		public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

		/// <summary>
		/// In this stub, restoring reports success on the next frame but delivers nothing. On
		/// Apple's store, a restore delivers earlier non-consumable purchases again through
		/// ProcessPurchase.
		/// </summary>
		public void RestoreTransactions(Action<bool> callback) {
			MainThread.Post(() => callback(true));
		}

		public static string Save() {
			return Path.GetFullPath(Environment.GetEnvironmentVariable("PUNCH_DATA") ?? "save");
		}
	}
}

namespace UnityEngine.Purchasing.Security {
	public enum GooglePurchaseState { Purchased, Cancelled, Refunded }
}
