// Stand-in for the PlayFab SDK's PlayFabClientAPI (PlayFab), written for this project's callers.
using System;
using PlayFab.ClientModels;

namespace PlayFab
{
    /// <summary>
    /// The client calls the game makes. Each request is answered on a later frame by the in-process
    /// stand-in server (PlayFabStandInServer): the result callback on success, else the error
    /// callback. As in the SDK, a login needs PlayFabSettings.TitleId, every other call needs a
    /// logged-in session, and a call made without them throws at once.
    /// </summary>
    public static class PlayFabClientAPI
    {
        public static bool IsClientLoggedIn()
        {
            return PlayFabStandInFrame.HasSession();
        }

        static void RequireTitleId()
        {
            if (string.IsNullOrEmpty(PlayFabSettings.TitleId))
                throw new InvalidOperationException("PlayFabSettings.TitleId must be set to call this method");
        }

        static string RequireSession()
        {
            // As with the title id, the SDK signals a missing login with a PlayFabException, not
            // the InvalidOperationException thrown here.
            if (!IsClientLoggedIn())
                throw new InvalidOperationException("Must be logged in to call this method");
            return PlayFabStandInFrame.SessionId();
        }

        /// <summary>
        /// A successful login makes the answered account the session's player.
        /// </summary>
        static LoginResult StartSession(LoginResult loginResult)
        {
            // Only the PlayFabId is kept as the session, with no session ticket or entity token as
            // the SDK stores. It is set inside the queued server call, so it is in place before
            // the result callback runs.
            PlayFabStandInFrame.Get().SessionPlayFabId = loginResult.PlayFabId;
            return loginResult;
        }

        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            RequireTitleId();
            PlayFabStandInFrame.Send(() => StartSession(PlayFabStandInServer.LoginWithCustomID(request)), resultCallback, errorCallback);
        }

        public static void LoginWithGoogleAccount(LoginWithGoogleAccountRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            RequireTitleId();
            PlayFabStandInFrame.Send(() => StartSession(PlayFabStandInServer.LoginWithGoogleAccount(request)), resultCallback, errorCallback);
        }

        public static void LoginWithGameCenter(LoginWithGameCenterRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            RequireTitleId();
            PlayFabStandInFrame.Send(() => StartSession(PlayFabStandInServer.LoginWithGameCenter(request)), resultCallback, errorCallback);
        }

        public static void LinkCustomID(LinkCustomIDRequest request, Action<LinkCustomIDResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            var playFabId = RequireSession();
            PlayFabStandInFrame.Send(() => PlayFabStandInServer.LinkCustomID(playFabId, request), resultCallback, errorCallback);
        }

        public static void LinkGoogleAccount(LinkGoogleAccountRequest request, Action<LinkGoogleAccountResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            var playFabId = RequireSession();
            PlayFabStandInFrame.Send(() => PlayFabStandInServer.LinkGoogleAccount(playFabId, request), resultCallback, errorCallback);
        }

        public static void LinkGameCenterAccount(LinkGameCenterAccountRequest request, Action<LinkGameCenterAccountResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            var playFabId = RequireSession();
            PlayFabStandInFrame.Send(() => PlayFabStandInServer.LinkGameCenterAccount(playFabId, request), resultCallback, errorCallback);
        }

        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            var playFabId = RequireSession();
            PlayFabStandInFrame.Send(() => PlayFabStandInServer.UpdateUserData(playFabId, request), resultCallback, errorCallback);
        }

        public static void GetPlayerCombinedInfo(GetPlayerCombinedInfoRequest request, Action<GetPlayerCombinedInfoResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            var playFabId = RequireSession();
            PlayFabStandInFrame.Send(() => PlayFabStandInServer.GetPlayerCombinedInfo(playFabId, request), resultCallback, errorCallback);
        }

        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            var playFabId = RequireSession();
            PlayFabStandInFrame.Send(() => PlayFabStandInServer.UpdateUserTitleDisplayName(playFabId, request), resultCallback, errorCallback);
        }

        public static void UpdateAvatarUrl(UpdateAvatarUrlRequest request, Action<EmptyResponse> resultCallback, Action<PlayFabError> errorCallback)
        {
            var playFabId = RequireSession();
            PlayFabStandInFrame.Send(() => PlayFabStandInServer.UpdateAvatarUrl(playFabId, request), resultCallback, errorCallback);
        }

        /// <summary>
        /// customData is ignored here, whereas the SDK hands it back on the response's CustomData.
        /// </summary>
        public static void WritePlayerEvent(WriteClientPlayerEventRequest request, Action<WriteEventResponse> resultCallback, Action<PlayFabError> errorCallback, object customData)
        {
            var playFabId = RequireSession();
            PlayFabStandInFrame.Send(() => PlayFabStandInServer.WritePlayerEvent(playFabId, request), resultCallback, errorCallback);
        }

        public static void ValidateGooglePlayPurchase(ValidateGooglePlayPurchaseRequest request, Action<ValidateGooglePlayPurchaseResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            RequireSession();
            PlayFabStandInFrame.Send(() => PlayFabStandInServer.ValidateGooglePlayPurchase(request), resultCallback, errorCallback);
        }

        public static void ValidateIOSReceipt(ValidateIOSReceiptRequest request, Action<ValidateIOSReceiptResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            RequireSession();
            PlayFabStandInFrame.Send(() => PlayFabStandInServer.ValidateIOSReceipt(request), resultCallback, errorCallback);
        }

        public static void GetTime(GetTimeRequest request, Action<GetTimeResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            RequireSession();
            PlayFabStandInFrame.Send(() => PlayFabStandInServer.GetTime(), resultCallback, errorCallback);
        }

        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            var playFabId = RequireSession();
            PlayFabStandInFrame.Send(() => PlayFabStandInServer.UpdatePlayerStatistics(playFabId, request), resultCallback, errorCallback);
        }

        public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            var playFabId = RequireSession();
            PlayFabStandInFrame.Send(() => PlayFabStandInServer.GetLeaderboard(playFabId, request), resultCallback, errorCallback);
        }

        public static void GetLeaderboardAroundPlayer(GetLeaderboardAroundPlayerRequest request, Action<GetLeaderboardAroundPlayerResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            var playFabId = RequireSession();
            PlayFabStandInFrame.Send(() => PlayFabStandInServer.GetLeaderboardAroundPlayer(playFabId, request), resultCallback, errorCallback);
        }
    }
}
