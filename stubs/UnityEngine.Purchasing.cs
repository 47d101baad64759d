// A plain stand-in for Unity's in-app purchasing store, a billing service that is not rebuilt here:
// only what Purchaser and ProductButton use. Its listing is Store.txt in the working folder,
// id;title;price a line. It answers every purchase unpaid, and nothing sets it paid.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum InitializationFailureReason
    {
        NoProductsAvailable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
    }

    public class PurchaseEventArgs
    {
        /// <summary>
        /// It has no setter, so it is always null here; in Unity IAP it holds the product that was
        /// bought.
        /// </summary>
        public Product purchasedProduct { get; }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
    }

    public class ProductMetadata
    {
        public string localizedTitle { get; internal set; }
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        public bool availableToPurchase { get; internal set; }
    }

    public class ProductCollection
    {
        internal List<Product> all;

        public Product WithID(string id)
        {
            return this.all.FirstOrDefault(p => p.definition.id == id);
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
        internal readonly List<string> ids = new List<string>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            this.ids.Add(id);
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Opens the store on Store.txt: a listed ID gets its title and price and is for sale, any
        /// other has empty ones and is not. With no Store.txt the store does not open.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (!File.Exists("Store.txt"))
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            Dictionary<string, string[]> listing = new Dictionary<string, string[]>();
            foreach (string line in File.ReadAllLines("Store.txt"))
            {
                string[] fields = line.Split(';');
                if (fields.Length == 3)
                {
                    listing[fields[0]] = fields;
                }
            }
            Store store = new Store { listener = listener, products = new ProductCollection { all = new List<Product>() } };
            foreach (string id in builder.ids)
            {
                bool listed = listing.TryGetValue(id, out string[] fields);
                ProductMetadata metadata = new ProductMetadata { localizedTitle = listed ? fields[1] : "", localizedPriceString = listed ? fields[2] : "" };
                store.products.all.Add(new Product { definition = new ProductDefinition { id = id }, metadata = metadata, availableToPurchase = listed });
            }
            // The listener is called before Initialize returns; in Unity IAP initialization
            // completes later, asynchronously.
            listener.OnInitialized(store, store);
        }

        private class Store : IStoreController, IExtensionProvider
        {
            internal IStoreListener listener;

            public ProductCollection products { get; internal set; }

            public void InitiatePurchase(Product product)
            {
                this.listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
