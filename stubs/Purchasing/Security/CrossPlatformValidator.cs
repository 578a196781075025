// Stand-in for Unity IAP's receipt validation (UnityEngine.Purchasing.Security), written for this project's callers.
using System;
using Newtonsoft.Json;

namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt
    {
        string productID { get; }
    }

    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message)
        {
        }
    }

    internal class StandInPurchaseReceipt : IPurchaseReceipt
    {
        public string productID { get; internal set; }
    }

    /// <summary>
    /// Refuses every receipt unless StandInBilling.ValidateReceipts; then accepts only a receipt
    /// the stand-in store issued, for the product it was issued for.
    /// </summary>
    public class CrossPlatformValidator
    {
        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            if (!StandInBilling.ValidateReceipts)
                throw new IAPSecurityException("Receipt validation refused");

            StandInStoreController.Transaction transaction;
            try
            {
                transaction = JsonConvert.DeserializeObject<StandInStoreController.Transaction>(unityIAPReceipt ?? "");
            }
            catch (JsonException e)
            {
                throw new IAPSecurityException("Receipt not readable: " + e.Message);
            }

            var issued = transaction != null ? StandInStoreController.FindIssued(transaction.TransactionID) : null;
            if (issued == null || transaction.Store != StandInStoreController.StoreName || issued.ProductId != transaction.ProductId)
                throw new IAPSecurityException("Receipt not issued by the store");

            return new IPurchaseReceipt[] { new StandInPurchaseReceipt { productID = issued.ProductId } };
        }
    }
}
