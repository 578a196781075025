// Stand-in for the PlayFab SDK's PlayFabErrorCode (PlayFab), written for this project's callers.
namespace PlayFab
{
    /// <summary>
    /// The codes the game reads, and those the stand-in server answers with.
    /// </summary>
    public enum PlayFabErrorCode
    {
        Success = 0,
        ServiceAppIdNotSet,
        InvalidParams,
        AccountNotFound,
        NotAuthenticated,
        NameNotAvailable,
        AccountAlreadyLinked,
        LinkedAccountAlreadyClaimed,
        InvalidReceipt
    }
}
