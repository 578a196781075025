// Stand-in for the device's billing (UnityEngine.Purchasing), stub-only switches written for this project's tests.
namespace UnityEngine.Purchasing
{
    /// <summary>
    /// The stand-in store answers unpaid: every purchase is declined and every receipt refused.
    /// Only a test's own call may set these to answer otherwise.
    /// </summary>
    public static class StandInBilling
    {
        /// <summary>When true, a purchase is paid and handed to ProcessPurchase with a receipt.</summary>
        public static bool AnswerPaid;

        /// <summary>When true, CrossPlatformValidator accepts the receipts this store issued.</summary>
        public static bool ValidateReceipts;
    }
}
