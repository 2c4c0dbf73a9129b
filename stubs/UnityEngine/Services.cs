// Stand-in for Unity's own services (Unity Ads, Unity IAP, Unity Analytics) on a device with no account: no ad fill, purchases unpaid, events kept in a list.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>
        /// The body is empty: the game id and test mode are ignored and nothing is set up, whereas
        /// Unity Ads starts initializing the ad service.
        /// </summary>
        public static void Initialize(string gameId, bool testMode)
        {
        }

        // No ad is ever filled.
        public static bool IsReady()
        {
            return false;
        }

        public static void Show(ShowOptions showOptions)
        {
            if (showOptions != null && showOptions.resultCallback != null)
            {
                // The callback runs at once with Failed and nothing is shown; Unity Ads reports
                // the result only once an ad has been shown or has failed.
                showOptions.resultCallback(ShowResult.Failed);
            }
        }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok,
        NotInitialized,
        AnalyticsDisabled,
        TooManyItems,
        SizeLimitReached,
        TooManyRequests,
        InvalidData,
        UnsupportedPlatform
    }

    public static class Analytics
    {
        // Every custom event sent, in order: what a test reads.
        public static readonly List<KeyValuePair<string, IDictionary<string, object>>> SentEvents = new List<KeyValuePair<string, IDictionary<string, object>>>();

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            SentEvents.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, new Dictionary<string, object>(eventData)));
            return AnalyticsResult.Ok;
        }
    }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; private set; }
        public ProductType type { get; private set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            // The price Unity's own test store shows for every product.
            metadata = new ProductMetadata { localizedPriceString = "$0.01" };
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        /// <summary>
        /// Always true in this stub, whatever the product; in Unity IAP it comes from the store's
        /// product data.
        /// </summary>
        public bool availableToPurchase { get { return true; } }
        public string transactionID { get; internal set; }
    }

    public class ProductCollection
    {
        readonly List<Product> _all = new List<Product>();

        internal ProductCollection(IEnumerable<ProductDefinition> definitions)
        {
            foreach (ProductDefinition definition in definitions)
            {
                _all.Add(new Product(definition));
            }
        }

        public Product WithID(string id)
        {
            return _all.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }

    public interface IPurchasingModule
    {
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> _products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            _products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Set only by a test: while false every purchase is declined (unpaid); while true a purchase
        /// is paid and handed to the listener's ProcessPurchase.
        /// </summary>
        public static bool Paid { get; set; }

        /// <summary>
        /// Purchases handed to a listener that answered Pending and were not confirmed yet.
        /// </summary>
        public static readonly List<Product> PendingPurchases = new List<Product>();

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // OnInitialized is called at once, before Initialize returns, and OnInitializeFailed
            // never is; Unity IAP answers later, once the store has replied.
            listener.OnInitialized(new StoreController(listener, new ProductCollection(builder._products)), new ExtensionProvider());
        }

        sealed class ExtensionProvider : IExtensionProvider
        {
        }

        sealed class StoreController : IStoreController
        {
            readonly IStoreListener _listener;

            public StoreController(IStoreListener listener, ProductCollection products)
            {
                _listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(Product product)
            {
                if (!Paid)
                {
                    _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }

                product.transactionID = Guid.NewGuid().ToString("N");
                if (_listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Pending)
                {
                    PendingPurchases.Add(product);
                }
            }

            public void ConfirmPendingPurchase(Product product)
            {
                PendingPurchases.Remove(product);
            }
        }
    }
}
