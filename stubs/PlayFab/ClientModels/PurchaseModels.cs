// Stand-in for the PlayFab SDK's receipt validation models (PlayFab.ClientModels), written for this project's callers.
namespace PlayFab.ClientModels
{
    public class ValidateGooglePlayPurchaseRequest
    {
        public string ReceiptJson;
        public string Signature;
        public string CurrencyCode;
        public uint? PurchasePrice;
    }

    public class ValidateGooglePlayPurchaseResult
    {
    }

    public class ValidateIOSReceiptRequest
    {
        public string ReceiptData;
        public string CurrencyCode;
        public int PurchasePrice;
    }

    public class ValidateIOSReceiptResult
    {
    }
}
