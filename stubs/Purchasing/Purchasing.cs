// Stand-in for Unity IAP (UnityEngine.Purchasing), the in-app billing service, as IAPManager calls
// it. Initialisation succeeds and lists the builder's products. A purchase answers unpaid
// (OnPurchaseFailed, UserCancelled) unless a test's own call StandInStore.MarkPaid(productId) has
// marked that product paid; then ProcessPurchase runs (and a non-consumable stays owned: bought
// again without paying, and restored by RestoreTransactions).
// Every answer is delivered at the next Engine.Step, as the store answers asynchronously.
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
        Complete
    }

    public enum PurchaseFailureReason
    {
        UserCancelled = 4
    }

    // Initialisation never fails here.
    public enum InitializationFailureReason
    {
    }

    /// <summary>Test-only control of the stand-in store: nothing in the game or host may call it.</summary>
    public static class StandInStore
    {
        static readonly HashSet<string> paid = new HashSet<string>();
        static readonly HashSet<string> owned = new HashSet<string>();

        static StandInStore()
        {
            Engine.OnReset(() => { paid.Clear(); owned.Clear(); });
        }

        /// <summary>Test-only: the next purchase of that product is paid.</summary>
        public static void MarkPaid(string productId)
        {
            paid.Add(productId);
        }

        internal static bool TakePaid(string productId)
        {
            return paid.Remove(productId);
        }

        internal static bool Owns(string productId)
        {
            return owned.Contains(productId);
        }

        internal static void Own(string productId)
        {
            owned.Add(productId);
        }
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    /// <summary>Store-specific ids of a product: { id, store } pairs.</summary>
    public class IDs : IEnumerable
    {
        internal readonly Dictionary<string, string> byStore = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (var store in stores) byStore[store] = id;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return byStore.GetEnumerator();
        }
    }

    public class ProductDefinition
    {
        public readonly string id;
        public readonly string storeSpecificId;
        public readonly ProductType type;

        internal ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
        }
    }

    public class Product
    {
        public readonly ProductDefinition definition;

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }

        public bool availableToPurchase
        {
            get { return true; }
        }
    }

    public class ProductCollection
    {
        internal readonly List<Product> list;

        internal ProductCollection(List<Product> list)
        {
            this.list = list;
        }

        public Product WithID(string id)
        {
            foreach (var p in list)
                if (p.definition.id == id) return p;
            return null;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        /// <summary>The product's store-specific id is the one given for GooglePlay.Name, the store the
        /// stand-in plays; without one it is the product id.</summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            string storeId;
            if (!storeIDs.byStore.TryGetValue(GooglePlay.Name, out storeId)) storeId = id;
            definitions.Add(new ProductDefinition(id, storeId, type));
            return this;
        }
    }

    public class PurchaseEventArgs
    {
        public readonly Product purchasedProduct;

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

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
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public static class UnityPurchasing
    {
        /// <summary>Succeeds: at the next Engine.Step the listener's OnInitialized gets a controller
        /// whose products are the builder's.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var products = new List<Product>();
            foreach (var d in builder.definitions) products.Add(new Product(d));
            var store = new Store(listener, new ProductCollection(products));
            Engine.Later(() => store.Listener.OnInitialized(store, store));
        }
    }

    /// <summary>The stand-in store: controller, extension provider and restore extension in one.</summary>
    class Store : IStoreController, IExtensionProvider, IAppleExtensions
    {
        readonly IStoreListener listener;
        readonly ProductCollection productCollection;

        public Store(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            productCollection = products;
        }

        /// <summary>The listener given to Initialize. If that was a component of a scene that
        /// Engine.Reset has since dropped (a restarted app), the live component of the current
        /// scene that is a store listener stands in for it.</summary>
        public IStoreListener Listener
        {
            get
            {
                var asObject = listener as Object;
                if (ReferenceEquals(asObject, null) || !asObject.destroyed) return listener;
                foreach (var go in Engine.Objects)
                    foreach (var c in go.components)
                        if (c is IStoreListener live) return live;
                return listener;
            }
        }

        public ProductCollection products
        {
            get { return productCollection; }
        }

        /// <summary>Paid (marked by the test, or a non-consumable already owned): ProcessPurchase.
        /// Otherwise: OnPurchaseFailed with UserCancelled. Delivered at the next Engine.Step.</summary>
        public void InitiatePurchase(Product product)
        {
            string id = product.definition.id;
            bool alreadyOwned = product.definition.type == ProductType.NonConsumable && StandInStore.Owns(id);
            bool paid = alreadyOwned || StandInStore.TakePaid(id);
            if (paid && product.definition.type == ProductType.NonConsumable) StandInStore.Own(id);
            Engine.Later(() =>
            {
                if (paid) Listener.ProcessPurchase(new PurchaseEventArgs(product));
                else Listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
            });
        }

        public T GetExtension<T>()
        {
            if (this is T t) return t;
            return default(T);
        }

        /// <summary>Answers at the next Engine.Step: ProcessPurchase for each owned non-consumable, then callback(true).</summary>
        public void RestoreTransactions(Action<bool> callback)
        {
            Engine.Later(() =>
            {
                foreach (var p in productCollection.list)
                    if (p.definition.type == ProductType.NonConsumable && StandInStore.Owns(p.definition.id))
                        Listener.ProcessPurchase(new PurchaseEventArgs(p));
                if (callback != null) callback(true);
            });
        }
    }
}
