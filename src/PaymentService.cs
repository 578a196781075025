using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

namespace Briletec
{
    /// <summary>
    /// The store's billing through Unity IAP: registers the real-money products, starts purchases,
    /// validates the receipts of paid ones and hands the valid receipts to OnReceiveValidReceipts.
    /// A paid purchase stays pending until ConfirmPendingPurchase, so one not yet granted is
    /// delivered again on the next start.
    /// </summary>
    public class PaymentService : IStoreListener
    {
        public event Action<List<IPurchaseReceipt>> OnReceiveValidReceipts = delegate {};

        private IStoreController storeController;

        public void Initialize(List<string> productIds)
        {
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (var productId in productIds)
            {
                builder.AddProduct(productId, ProductType.Consumable);
            }
            UnityPurchasing.Initialize(this, builder);
        }

        public void BuyProduct(string storeProductId)
        {
            if (storeController == null)
            {
                Debug.LogWarning("BuyProduct " + storeProductId + ": store not initialized");
                return;
            }
            storeController.InitiatePurchase(storeProductId);
        }

        /// <summary>
        /// Null for an id the store does not list, and before the store is initialized.
        /// </summary>
        public Product GetProductById(string storeProductId)
        {
            return storeController != null ? storeController.products.WithID(storeProductId) : null;
        }

        public void ConfirmPendingPurchase(Product product)
        {
            storeController.ConfirmPendingPurchase(product);
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            Debug.Log("PaymentService initialized");
            storeController = controller;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.LogWarning("PaymentService initialize failed: " + error);
        }

        /// <summary>
        /// A purchase whose receipt does not validate for its product is finished without payout.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            var product = e.purchasedProduct;
            var validReceipts = new List<IPurchaseReceipt>();
            try
            {
                var validator = new CrossPlatformValidator();
                foreach (var receipt in validator.Validate(product.receipt))
                {
                    if (receipt.productID == product.definition.id)
                    {
                        validReceipts.Add(receipt);
                    }
                }
            }
            catch (IAPSecurityException exception)
            {
                Debug.LogWarning("Invalid receipt for " + product.definition.id + ": " + exception.Message);
            }

            if (validReceipts.Count == 0)
            {
                return PurchaseProcessingResult.Complete;
            }

            OnReceiveValidReceipts(validReceipts);
            return PurchaseProcessingResult.Pending;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            Debug.Log("Purchase of " + (product != null ? product.definition.id : "unknown product") + " failed: " + failureReason);
        }
    }
}
