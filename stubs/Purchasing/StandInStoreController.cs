// Stand-in for the device's store behind Unity IAP (UnityEngine.Purchasing), written for this project's callers.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// The store: a purchase is declined unless StandInBilling.AnswerPaid; a paid one gets a
    /// receipt naming this store, the product and a new transaction, and stays pending until
    /// confirmed. Issued and unconfirmed transactions outlive one initialisation, as the store's do.
    /// </summary>
    internal class StandInStoreController : IStoreController, IExtensionProvider
    {
        internal const string StoreName = "StandInStore";

        internal class Transaction
        {
            public string Store;
            public string TransactionID;
            public string ProductId;
            public DateTime PurchaseDate;
        }

        static readonly Dictionary<string, Transaction> issued = new Dictionary<string, Transaction>();
        static readonly List<Transaction> unfinished = new List<Transaction>();

        readonly IStoreListener listener;

        public ProductCollection products { get; private set; }

        internal StandInStoreController(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        internal static Transaction FindIssued(string transactionID)
        {
            Transaction transaction;
            issued.TryGetValue(transactionID ?? "", out transaction);
            return transaction;
        }

        public void InitiatePurchase(string productId)
        {
            var product = products.WithID(productId);
            StandInFrame.Later(() =>
            {
                if (product == null)
                {
                    listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable);
                    return;
                }
                if (unfinished.Exists(t => t.ProductId == productId))
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.ExistingPurchasePending);
                    return;
                }
                if (!StandInBilling.AnswerPaid)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }

                var transaction = new Transaction
                {
                    Store = StoreName,
                    TransactionID = Guid.NewGuid().ToString("N"),
                    ProductId = productId,
                    PurchaseDate = DateTime.UtcNow
                };
                issued[transaction.TransactionID] = transaction;
                unfinished.Add(transaction);
                Deliver(product, transaction);
            });
        }

        /// <summary>
        /// Hands a paid transaction to the listener; Complete finishes it at once, Pending waits
        /// for ConfirmPendingPurchase.
        /// </summary>
        void Deliver(Product product, Transaction transaction)
        {
            product.transactionID = transaction.TransactionID;
            product.receipt = JsonConvert.SerializeObject(transaction);
            if (listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Complete)
                unfinished.Remove(transaction);
        }

        internal void DeliverUnfinished()
        {
            foreach (var transaction in unfinished.ToArray())
            {
                var product = products.WithID(transaction.ProductId);
                if (product != null)
                    Deliver(product, transaction);
            }
        }

        public void ConfirmPendingPurchase(Product product)
        {
            unfinished.RemoveAll(t => t.TransactionID == product.transactionID);
        }
    }
}
