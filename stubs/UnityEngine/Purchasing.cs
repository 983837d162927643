// Stand-in for Unity IAP (UnityEngine.Purchasing): a billing service that answers unpaid; only TestStore.Approve lets a purchase through.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { ProductUnavailable, PaymentDeclined }
    public enum InitializationFailureReason { }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IExtensionProvider { }
    public interface IPurchasingModule { }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id) { this.id = id; }
        public string id { get; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; } = "";
    }

    public class Product
    {
        internal Product(ProductDefinition definition) { this.definition = definition; }
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
    }

    public class ProductCollection
    {
        readonly List<Product> list;
        internal ProductCollection(List<Product> list) { this.list = list; }
        public Product WithID(string id) => list.Find(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
        public Product purchasedProduct { get; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() => instance;
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        /// <summary>
        /// Both modules are ignored here, whereas Unity uses them to configure the store.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();
        /// <summary>
        /// The product type is dropped here, whereas Unity keeps it in the product definition.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type) { products.Add(new ProductDefinition(id)); return this; }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new TestStore(listener, builder.products.ConvertAll(d => new Product(d)));
            Engine.nextFrame.Add(() => listener.OnInitialized(store, store));
        }
    }

    public class TestStore : IStoreController, IExtensionProvider
    {
        static readonly List<string> approved = new List<string>();
        readonly IStoreListener listener;
        readonly List<Product> list;

        internal TestStore(IStoreListener listener, List<Product> list) { this.listener = listener; this.list = list; }

        public static void Approve(string productId) => approved.Add(productId);
        internal static void Clear() { approved.Clear(); }

        public ProductCollection products => new ProductCollection(list);
        public void InitiatePurchase(string productId)
        {
            var product = list.Find(p => p.definition.id == productId);
            if (product == null) { Engine.nextFrame.Add(() => listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable)); return; }
            // Each Approve call lets exactly one purchase of that id through and is then used up.
            // Without one the purchase is declined, where Unity would ask the store.
            if (!approved.Remove(productId))
            {
                Engine.nextFrame.Add(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
                return;
            }
            Engine.nextFrame.Add(() => listener.ProcessPurchase(new PurchaseEventArgs(product)));
        }
    }
}
