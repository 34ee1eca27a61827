// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service: it initializes with the
// products the builder holds and answers every purchase unpaid. Only a test's own call
// (DeliverPaidPurchase, visible to the tests alone) makes it answer paid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule { }
}

namespace UnityEngine.Purchasing.Security
{
    public class CrossPlatformValidator { }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum PurchaseProcessingResult { Complete, Pending }

    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class IDs : IEnumerable
    {
        private readonly Dictionary<string, string> storeIds = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores) storeIds[store] = id;
        }

        public IEnumerator GetEnumerator() { return storeIds.GetEnumerator(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // Only the id is kept; the product type and the store IDs are dropped, where Unity IAP
            // keeps them.
            products.Add(new Product(id));
            return this;
        }
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string id) { this.id = id; }
        public string id { get; private set; }
    }

    public class ProductMetadata
    {
        public string localizedTitle { get; internal set; } = string.Empty;
        public string localizedDescription { get; internal set; } = string.Empty;
        public string isoCurrencyCode { get; internal set; } = string.Empty;
        public decimal localizedPrice { get; internal set; }
        public string localizedPriceString { get; internal set; } = string.Empty;
    }

    public class Product
    {
        internal Product(string id)
        {
            definition = new ProductDefinition(id);
            // The price stays zero and the other texts stay empty, where Unity IAP fills the
            // metadata from the store.
            metadata = new ProductMetadata { localizedTitle = id };
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get { return true; } }
        public string transactionID { get; internal set; } = string.Empty;
        /// <summary>
        /// The receipt stays empty, where Unity IAP gives a purchased product the store's receipt.
        /// </summary>
        public string receipt { get; internal set; } = string.Empty;
    }

    public class ProductCollection
    {
        internal ProductCollection(IEnumerable<Product> products) { all = products.ToArray(); }
        public Product[] all { get; private set; }

        /// <summary>The product with that id, or null.</summary>
        internal Product WithID(string id)
        {
            foreach (Product p in all)
                if (p.definition.id == id) return p;
            return null;
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
        public Product purchasedProduct { get; private set; }
    }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RegisterPurchaseDeferredListener(Action<Product> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public static class UnityPurchasing
    {
        internal static Store store;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            store = new Store(listener, builder.products);
            // The listener is answered before Initialize returns, unlike Unity IAP, which answers
            // once the store replies.
            if (builder.products.Count == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
            else listener.OnInitialized(store, store);
        }

        /// <summary>For a test only: the store takes payment for the product and says so.</summary>
        internal static void DeliverPaidPurchase(string productId)
        {
            Product product = store.products.WithID(productId);
            product.transactionID = "test-" + productId;
            store.listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        internal sealed class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            internal readonly IStoreListener listener;

            public Store(IStoreListener listener, IEnumerable<Product> products)
            {
                this.listener = listener;
                this.products = new ProductCollection(products);
            }

            public ProductCollection products { get; private set; }

            private Answers answers;

            /// <summary>No payment is ever taken here: on a later frame the purchase fails as declined.</summary>
            public void InitiatePurchase(string productId)
            {
                Debug.Log("Store: purchase of " + productId + " requested; not paid");
                if (answers == null)
                {
                    answers = new GameObject("Store Answers").AddComponent<Answers>();
                    answers.listener = listener;
                }
                Product product = products.WithID(productId);
                answers.declined.Add(product != null ? product : new Product(productId));
            }

            /// <summary>
            /// Any extension asked for is this store itself, so any type but IAppleExtensions fails
            /// the cast, unlike Unity IAP.
            /// </summary>
            public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

            /// <summary>
            /// The callback is dropped, so no deferred purchase is ever reported.
            /// </summary>
            public void RegisterPurchaseDeferredListener(Action<Product> callback) { }
        }

        /// <summary>Answers the purchases asked for in its Update, after the call has returned.</summary>
        internal sealed class Answers : MonoBehaviour
        {
            internal IStoreListener listener;
            internal readonly List<Product> declined = new List<Product>();

            void Update()
            {
                foreach (Product product in declined.ToArray())
                {
                    declined.Remove(product);
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            }
        }
    }
}
