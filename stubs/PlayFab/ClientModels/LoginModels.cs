// Stand-in for the PlayFab SDK's login and link models (PlayFab.ClientModels), written for this project's callers.
namespace PlayFab.ClientModels
{
    public class LoginWithCustomIDRequest
    {
        public string CustomId;
        public bool? CreateAccount;
        public GetPlayerCombinedInfoRequestParams InfoRequestParameters;
    }

    public class LoginWithGoogleAccountRequest
    {
        public string ServerAuthCode;
        public bool? CreateAccount;
        public GetPlayerCombinedInfoRequestParams InfoRequestParameters;
    }

    public class LoginWithGameCenterRequest
    {
        public string PlayerId;
        public bool? CreateAccount;
        public GetPlayerCombinedInfoRequestParams InfoRequestParameters;
    }

    /// <summary>
    /// This stub keeps only these two fields; the SDK's LoginResult also carries a session ticket
    /// and a newly-created flag.
    /// </summary>
    public class LoginResult
    {
        public string PlayFabId;
        public GetPlayerCombinedInfoResultPayload InfoResultPayload;
    }

    public class LinkCustomIDRequest
    {
        public string CustomId;
        public bool? ForceLink;
    }

    public class LinkCustomIDResult
    {
    }

    public class LinkGoogleAccountRequest
    {
        public string ServerAuthCode;
        public bool? ForceLink;
    }

    public class LinkGoogleAccountResult
    {
    }

    public class LinkGameCenterAccountRequest
    {
        public string GameCenterId;
        public bool? ForceLink;
    }

    public class LinkGameCenterAccountResult
    {
    }
}
