// Stand-in for Unity IAP's Product, ProductDefinition, ProductMetadata and ProductCollection (UnityEngine.Purchasing), written for this project's callers.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public class ProductDefinition
    {
        public readonly string id;
        public readonly ProductType type;

        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }
    }

    public class ProductMetadata
    {
        public readonly string localizedPriceString;

        public ProductMetadata(string localizedPriceString)
        {
            this.localizedPriceString = localizedPriceString;
        }
    }

    /// <summary>
    /// A store product. The receipt is set when a purchase of it has been paid.
    /// </summary>
    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }
        public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }

        internal Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
        }
    }

    public class ProductCollection
    {
        readonly List<Product> products;

        internal ProductCollection(List<Product> products)
        {
            this.products = products;
        }

        public Product[] all { get { return products.ToArray(); } }

        /// <summary>Null when the store has no product with this id.</summary>
        public Product WithID(string id)
        {
            return products.Find(p => p.definition.id == id);
        }
    }
}
