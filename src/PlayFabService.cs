/*
 * Wraps the PlayFab client API for one player: login and account linking by custom id, Google or
 * Game Center, user data, display name, avatar, receipt validation, player events and server time.
 * Requests run asynchronously and report back through the public events. Synchronous exceptions go
 * to the tracking service and, where a result event exists, are reported as ServiceAppIdNotSet. A
 * successful login runs ParseLoginResult, which caches account, user data, statistics and title
 * data, raises the version and display-name events, then requests server time. Most later calls
 * check IsLoggedIn, so before a login or after ResetLocalAccount they return early or report
 * failure.
 */
using System;
using System.Collections.Generic;
using Briletec;
using PlayFab;
using PlayFab.ClientModels;
using Rowlan;
using UnityEngine;
using Zenject;

namespace Briletec {
    public class PlayFabService {
        /// <summary>
        /// Every event starts with an empty delegate, so the class raises them directly without a
        /// null check even when nothing subscribes.
        /// </summary>
        public event Action<uint> UserDataVersionChanged = delegate {};
        public event Action AvatarChanged = delegate {};
        public event Action ServerTimeUpdated = delegate {};
        /// <summary>
        /// Carries the method tried, Success or the PlayFab error code, and the login payload,
        /// which is null on every failure path.
        /// </summary>
        public event Action<LoginMethod, PlayFabErrorCode, LoginResult> LoginResult = delegate {};
        public event Action<LoginMethod, PlayFabErrorCode> LinkResult = delegate {};
        public event Action<bool, GetPlayerCombinedInfoResultPayload> PlayerProfileResult = delegate {};
        public event Action<PlayFabErrorCode, string> UpdateDisplayNameResult = delegate {};
        public event Action<PlayFabErrorCode> DeleteUserDataResult = delegate {};

        [Inject] CustomIdService customIdService;
        [Inject] TrackingService trackingService;
        [Inject] TitleDataService titleDataService;

        /// <summary>
        /// All three login requests share these parameters, so the login response already contains
        /// the account info, user data, statistics and title data that ParseLoginResult reads;
        /// clearing a flag means the matching payload field is not filled.
        /// </summary>
        readonly GetPlayerCombinedInfoRequestParams getPlayerCombinedInfoRequestParams = new GetPlayerCombinedInfoRequestParams
        {
            GetUserAccountInfo = true,
            GetUserData = true,
            GetPlayerStatistics = true,
            GetTitleData = true
        };


        /// <summary>
        /// DateTime.MinValue marks that no server time has been received; HasServerTime compares
        /// against it and ResetLocalAccount restores it.
        /// </summary>
        DateTime serverTime = DateTime.MinValue;
        /// <summary>
        /// Seconds by which the device clock is ahead of the server clock, set in OnGetTimeSuccess;
        /// negative when the device is behind.
        /// </summary>
        double deltaServerTime;
        uint userDataVersion;

        public string PlayFabTitleId => PlayFabSettings.TitleId;
        public string PlayFabId { get; private set; }
        public UserAccountInfo AccountInfo { get; private set; }
        public Dictionary<string, UserDataRecord> InitialUserData { get; private set; }
        public List<StatisticValue> InitialPlayerStatistics { get; private set; }
        public DateTime ServerTime => serverTime;
        public double DeltaServerTime => deltaServerTime;
        public bool HasServerTime() => serverTime != DateTime.MinValue;

        public uint UserDataVersion {
            get { return userDataVersion; }
            // Raises UserDataVersionChanged on every assignment, even when the value is unchanged,
            // so a reset to 0 and each successful write both notify listeners.
            private set {
                this.userDataVersion = value;
                UserDataVersionChanged(UserDataVersion);
            }
        }

        /// <summary>
        /// True only once a login response has stored AccountInfo with TitleInfo and the SDK
        /// reports a client session; clearing AccountInfo in ResetLocalAccount makes it false
        /// without touching the SDK session.
        /// </summary>
        public bool IsLoggedIn => PlayFabClientAPI.IsClientLoggedIn() && AccountInfo != null && AccountInfo.TitleInfo != null;

        /// <summary>
        /// Clears the cached identity locally and drops the stored custom id; setting
        /// UserDataVersion to 0 raises UserDataVersionChanged(0).
        /// </summary>
        public void ResetLocalAccount() {
            UserDataVersion = 0;
            InitialUserData = null;
            PlayFabId = null;
            AccountInfo = null;
            serverTime = DateTime.MinValue;
            deltaServerTime = 0;
            customIdService.ResetCustomId();
        }

        /// <summary>
        /// Pushes a platform name and avatar into the PlayFab profile: the name only when PlayFab
        /// has no display name yet, so an existing display name is kept, and the avatar whenever it
        /// differs from the stored one.
        /// </summary>
        public void UpdateDisplayNameAndAvatar(string userName, string avatarUrl) {
            if (!IsLoggedIn) {
                return;
            }

            Debug.Log("AuthLog: playfab Name: " + AccountInfo.TitleInfo.DisplayName + " AvatarUrl: " + AccountInfo.TitleInfo.AvatarUrl);
            Debug.Log("AuthLog: playGamesLocalUser Name: " + userName + " AvatarUrl: " + avatarUrl);
            if (!string.IsNullOrEmpty(userName) && string.IsNullOrEmpty(AccountInfo.TitleInfo.DisplayName)) {
                // Passed silent=true, so a rejected name raises no UpdateDisplayNameResult.
                UpdateUserTitleDisplayName(userName, true);
            }

            if (!string.IsNullOrEmpty(avatarUrl)) {
                var currentUrl = AccountInfo.TitleInfo.AvatarUrl;
                // Example: stored "a.png" and incoming "a.png" send nothing; a stored null or
                // "b.png" triggers UpdateAvatarUrl.
                if (string.IsNullOrEmpty(currentUrl) || currentUrl != avatarUrl) {
                    UpdateAvatarUrl(avatarUrl);
                }
            }
        }

        /// <summary>
        /// Caches what the combined-info payload brought with the login. AccountInfo must be
        /// assigned before UpdateDisplayNameResult and GetTime, because both read it and GetTime
        /// returns early unless IsLoggedIn finds AccountInfo.TitleInfo.
        /// </summary>
        void ParseLoginResult(LoginResult loginResult) {
            Debug.Log("PlayFabId" + loginResult.PlayFabId + " UserDataVersion Server: " + loginResult.InfoResultPayload.UserDataVersion);

            PlayFabId = loginResult.PlayFabId;
            AccountInfo = loginResult.InfoResultPayload.AccountInfo;
            InitialUserData = loginResult.InfoResultPayload.UserData;
            InitialPlayerStatistics = loginResult.InfoResultPayload.PlayerStatistics;
            // Hands the title data to TitleDataService, which replaces its parsed app info and
            // special events, or keeps the old ones when the dictionary is null.
            titleDataService.ParseTitleData(loginResult.InfoResultPayload.TitleData);

            UserDataVersion = loginResult.InfoResultPayload.UserDataVersion;
            if (AccountInfo.CustomIdInfo != null)
                customIdService.SaveCustomIdPlayerPrefs(AccountInfo.CustomIdInfo.CustomId);

            UpdateDisplayNameResult(PlayFabErrorCode.Success, AccountInfo.TitleInfo.DisplayName);
            // Requested on every successful login, so ServerTimeUpdated follows each login once
            // the time request succeeds.
            GetTime();
        }

        #region login & server time

        /// <summary>
        /// Logs in under the given custom id, creating a new account when none exists because
        /// CreateAccount is true; the outcome arrives later through LoginResult.
        /// </summary>
        public void LoginWithCustomId(string customId) {
            Debug.Log("LoginWithCustomId");

            try {
                var request = new LoginWithCustomIDRequest {
                    CustomId = customId,
                    CreateAccount = true,
                    InfoRequestParameters = getPlayerCombinedInfoRequestParams
                };
                PlayFabClientAPI.LoginWithCustomID(request, OnLoginWithCustomIdSuccess, OnLoginWithCustomIdError);
            } catch (Exception e) {
                // Exceptions thrown while building or sending the request never reach the
                // callbacks, so they are reported here as ServiceAppIdNotSet and tracked.
                LoginResult(LoginMethod.CustomId, PlayFabErrorCode.ServiceAppIdNotSet, null);
                trackingService.TrackException("LoginWithCustomId" + e);
            }
        }

        /// <summary>
        /// ParseLoginResult runs first so LoginResult and AvatarChanged subscribers already see the
        /// new PlayFabId, AccountInfo and cached data.
        /// </summary>
        void OnLoginWithCustomIdSuccess(LoginResult loginResult) {
            Debug.Log("OnLoginWithCustomIdSuccess");
            ParseLoginResult(loginResult);
            LoginResult(LoginMethod.CustomId, PlayFabErrorCode.Success, loginResult);
            AvatarChanged();
        }

        void OnLoginWithCustomIdError(PlayFabError playFabError) {
            Debug.Log("OnLoginWithCustomIdError " + playFabError);
            // Only PlayFabId is cleared on failure; AccountInfo and the other values cached by an
            // earlier login stay as they were.
            PlayFabId = null;
            LoginResult(LoginMethod.CustomId, playFabError.Error, null);
        }

        /// <summary>
        /// Adds the custom id to the signed-in account. With ForceLink false PlayFab refuses an id
        /// already linked to another account, and that error code comes back through LinkResult;
        /// before login it reports ServiceAppIdNotSet at once.
        /// </summary>
        public void LinkCustomId(string customId) {
            if (!IsLoggedIn) {
                LinkResult?.Invoke(LoginMethod.CustomId, PlayFabErrorCode.ServiceAppIdNotSet);
                return;
            }

            Debug.Log("LinkCustomID");

            try {
                var request = new LinkCustomIDRequest {
                    CustomId = customId,
                    ForceLink = false
                };
                PlayFabClientAPI.LinkCustomID(request, OnLinkCustomIdSuccess, OnLinkCustomIdError);
            } catch (Exception e) {
                LinkResult?.Invoke(LoginMethod.CustomId, PlayFabErrorCode.ServiceAppIdNotSet);
                trackingService.TrackException("LinkCustomId" + e);
            }
        }

        void OnLinkCustomIdSuccess(LinkCustomIDResult linkGoogleAccountResult) {
            Debug.Log("OnLinkCustomIdSuccess");
            LinkResult?.Invoke(LoginMethod.CustomId, PlayFabErrorCode.Success);
        }

        void OnLinkCustomIdError(PlayFabError playFabError) {
            Debug.Log("OnLinkCustomIdError " + playFabError);
            LinkResult?.Invoke(LoginMethod.CustomId, playFabError.Error);
        }

        /// <summary>
        /// createAccount defaults to false, so an unknown Google account fails through LoginResult
        /// with the PlayFab error code instead of creating a player.
        /// </summary>
        public void LoginWithGoogleAccount(string serverAuthCode, bool createAccount = false) {
            Debug.Log("LoginWithGoogleAccount");

            try {
                var request = new LoginWithGoogleAccountRequest {
                    ServerAuthCode = serverAuthCode,
                    CreateAccount = createAccount,
                    InfoRequestParameters = getPlayerCombinedInfoRequestParams
                };
                PlayFabClientAPI.LoginWithGoogleAccount(request, OnLoginWithGoogleAccountSuccess, OnLoginWithGoogleAccountError);
            } catch (Exception e) {
                LoginResult(LoginMethod.GooglePlay, PlayFabErrorCode.ServiceAppIdNotSet, null);
                trackingService.TrackException("LoginWithGoogleAccount" + e);
            }
        }

        void OnLoginWithGoogleAccountSuccess(LoginResult loginResult) {
            Debug.Log("OnLoginWithGoogleAccountSuccess");
            ParseLoginResult(loginResult);
            LoginResult(LoginMethod.GooglePlay, PlayFabErrorCode.Success, loginResult);
            AvatarChanged();
        }

        void OnLoginWithGoogleAccountError(PlayFabError playFabError) {
            Debug.Log("OnLoginWithGoogleAccountError " + playFabError);
            PlayFabId = null;
            LoginResult(LoginMethod.GooglePlay, playFabError.Error, null);
        }

        public void LinkGoogleAccount(string serverAuthCode) {
            if (!IsLoggedIn) {
                LinkResult?.Invoke(LoginMethod.GooglePlay, PlayFabErrorCode.ServiceAppIdNotSet);
                return;
            }

            Debug.Log("LinkGoogleAccount");

            try {
                var request = new LinkGoogleAccountRequest {
                    ServerAuthCode = serverAuthCode,
                    ForceLink = false
                };
                PlayFabClientAPI.LinkGoogleAccount(request, OnLinkGoogleAccountSuccess, OnLinkGoogleAccountError);
            } catch (Exception e) {
                LinkResult?.Invoke(LoginMethod.GooglePlay, PlayFabErrorCode.ServiceAppIdNotSet);
                trackingService.TrackException("LinkGoogleAccount" + e);
            }
        }

        void OnLinkGoogleAccountSuccess(LinkGoogleAccountResult linkGoogleAccountResult) {
            Debug.Log("OnLinkGoogleAccountSuccess ");
            LinkResult?.Invoke(LoginMethod.GooglePlay, PlayFabErrorCode.Success);
        }

        void OnLinkGoogleAccountError(PlayFabError playFabError) {
            Debug.Log("OnLinkGoogleAccountError " + playFabError);
            LinkResult?.Invoke(LoginMethod.GooglePlay, playFabError.Error);
        }

        public void LoginWithGameCenter(string gameCenterId, bool createAccount) {
            Debug.Log("LoginWithGameCenter: gameCenterId: " + gameCenterId);

            try {
                var request = new LoginWithGameCenterRequest {
                    PlayerId = gameCenterId,
                    CreateAccount = createAccount,
                    InfoRequestParameters = getPlayerCombinedInfoRequestParams
                };
                PlayFabClientAPI.LoginWithGameCenter(request, OnLoginWithGameCenterSuccess, OnLoginWithGameCenterError);
            } catch (Exception e) {
                LoginResult(LoginMethod.GameCenter, PlayFabErrorCode.ServiceAppIdNotSet, null);
                trackingService.TrackException("LoginWithGameCenter" + e);
            }
        }

        /// <summary>
        /// Same as the other login success paths except that no AvatarChanged is raised here.
        /// </summary>
        void OnLoginWithGameCenterSuccess(LoginResult loginResult) {
            Debug.Log("OnLoginWithGameCenterSuccess");
            ParseLoginResult(loginResult);
            LoginResult(LoginMethod.GameCenter, PlayFabErrorCode.Success, loginResult);
        }

        void OnLoginWithGameCenterError(PlayFabError playFabError) {
            Debug.Log("OnLoginWithGameCenterError " + playFabError);
            PlayFabId = null;
            LoginResult(LoginMethod.GameCenter, playFabError.Error, null);
        }

        /// <summary>
        /// Same link flow as LinkCustomId, keyed by the Game Center id, with its outcome reported
        /// as LoginMethod.GameCenter.
        /// </summary>
        public void LinkGameCenterAccount(string gameCenterId) {
            if (!IsLoggedIn) {
                LinkResult?.Invoke(LoginMethod.GameCenter, PlayFabErrorCode.ServiceAppIdNotSet);
                return;
            }

            Debug.Log("LinkGameCenterAccount: gameCenterId | " + gameCenterId + " |");

            try {
                var request = new LinkGameCenterAccountRequest {
                    GameCenterId = gameCenterId,
                    ForceLink = false
                };
                PlayFabClientAPI.LinkGameCenterAccount(request, OnLinkGameCenterAccountSuccess, OnLinkGameCenterAccountError);
            } catch (Exception e) {
                LinkResult?.Invoke(LoginMethod.GameCenter, PlayFabErrorCode.ServiceAppIdNotSet);
                trackingService.TrackException("LinkGameCenterAccount" + e);
            }
        }

        void OnLinkGameCenterAccountSuccess(LinkGameCenterAccountResult linkGameCenterAccountResult) {
            Debug.Log("OnLinkGameCenterAccountSuccess");
            LinkResult?.Invoke(LoginMethod.GameCenter, PlayFabErrorCode.Success);
        }

        void OnLinkGameCenterAccountError(PlayFabError playFabError) {
            Debug.Log("OnLinkGameCenterAccountError " + playFabError);
            LinkResult?.Invoke(LoginMethod.GameCenter, playFabError.Error);
        }
        #endregion

        #region Userdata
        /// <summary>
        /// Writes key/value user data with the given permission. Only the version returned on
        /// success is applied; failures are only logged by OnError, so callers receive no failure
        /// event.
        /// </summary>
        public void UpdateUserData(Dictionary<string, string> data, UserDataPermission userDataPermission) {
            if (!IsLoggedIn) 
                return;

            try {
                var request = new UpdateUserDataRequest {
                    Data = data,
                    Permission = userDataPermission
                };
                PlayFabClientAPI.UpdateUserData(request, OnUpdateUserDataSuccess, OnError);
            } catch (Exception e) {
                trackingService.TrackException("UpdateUserData" + e);
            }
        }

        void OnUpdateUserDataSuccess(UpdateUserDataResult updateUserDataResult) {
            // Raises UserDataVersionChanged with the server's new version through the property
            // setter.
            UserDataVersion = updateUserDataResult.DataVersion;
        }

        void OnError(PlayFabError playFabError) {
            Debug.Log("OnError " + playFabError);
        }
        #endregion

        #region PlayerProfile
        /// <summary>
        /// Fetches another player's account info, statistics and only the "FishServicePO" user-data
        /// key. The payload, or false with null, comes back through PlayerProfileResult; before
        /// login it reports failure at once.
        /// </summary>
        public void GetOtherPlayerProfile(string otherPlayerPlayFabId) {
            if (!IsLoggedIn) {
                PlayerProfileResult(false, null);
                return;
            }

            try {
                var request = new GetPlayerCombinedInfoRequest {
                    PlayFabId = otherPlayerPlayFabId,
                    InfoRequestParameters = new GetPlayerCombinedInfoRequestParams {
                        GetUserAccountInfo = true,
                        GetUserData = true,
                        GetPlayerStatistics = true,
                        UserDataKeys = new List<string> { "FishServicePO" }
                    },
                };
                PlayFabClientAPI.GetPlayerCombinedInfo(request, OnOtherPlayerProfileSuccess, OnOtherPlayerProfileError);
            } catch (Exception e) {
                PlayerProfileResult(false, null);
                trackingService.TrackException("GetOtherPlayerProfile" + e);
            }
        }

        void OnOtherPlayerProfileSuccess(GetPlayerCombinedInfoResult getPlayerCombinedInfoResult) {
            PlayerProfileResult(true, getPlayerCombinedInfoResult.InfoResultPayload);
        }

        void OnOtherPlayerProfileError(PlayFabError obj) {
            PlayerProfileResult(false, null);
        }
        #endregion

        #region DisplayName

        /// <summary>
        /// Raises UpdateDisplayNameResult as Success with the name passed in, without any server
        /// call.
        /// </summary>
        public void CancelUpdateUserTitleDisplayName(string displayName) {
            UpdateDisplayNameResult(PlayFabErrorCode.Success, displayName);
        }

        /// <summary>
        /// With silent true no error callback is given, so a server rejection raises nothing;
        /// otherwise the PlayFab error code is raised with a null name. Not being logged in or a
        /// synchronous exception reports ServiceAppIdNotSet.
        /// </summary>
        public void UpdateUserTitleDisplayName(string displayName, bool silent) {
            if (!IsLoggedIn) {
                UpdateDisplayNameResult(PlayFabErrorCode.ServiceAppIdNotSet, null);
                return;
            }

            try {
                var request = new UpdateUserTitleDisplayNameRequest {
                    DisplayName = displayName
                };

                if (silent) {
                    PlayFabClientAPI.UpdateUserTitleDisplayName(request, OnUpdateUserTitleDisplayNameSuccess, null);    
                } else {
                    PlayFabClientAPI.UpdateUserTitleDisplayName(request, OnUpdateUserTitleDisplayNameSuccess, OnUpdateUserTitleDisplayNameError);
                }

            } catch (Exception e) {
                UpdateDisplayNameResult(PlayFabErrorCode.ServiceAppIdNotSet, null);
                trackingService.TrackException("UpdateUserTitleDisplayName" + e);
            }
        }

        void OnUpdateUserTitleDisplayNameSuccess(UpdateUserTitleDisplayNameResult displayNameResult) {
            // Keeps the cached AccountInfo in step with the server so GetPlayerName and the
            // empty-name check in UpdateDisplayNameAndAvatar see the new name.
            AccountInfo.TitleInfo.DisplayName = displayNameResult.DisplayName;
            UpdateDisplayNameResult(PlayFabErrorCode.Success, displayNameResult.DisplayName);
        }

        public void OnUpdateUserTitleDisplayNameError(PlayFabError playFabError) {
            UpdateDisplayNameResult(playFabError.Error, null);
        }
        #endregion

        #region AvatarUrl
        /// <summary>
        /// Updates the cached avatar and raises AvatarChanged immediately, before the server
        /// answers; a server error is only logged and the cached value stays changed.
        /// </summary>
        public void UpdateAvatarUrl(string avatarUrl) {
            if (!IsLoggedIn)
                return;

            try{
            AccountInfo.TitleInfo.AvatarUrl = avatarUrl;

            var request = new UpdateAvatarUrlRequest {
                ImageUrl = avatarUrl
            };
            PlayFabClientAPI.UpdateAvatarUrl(request, null, OnError);
            AvatarChanged();
            } catch (Exception e) {
                trackingService.TrackException("UpdateAvatarUrl" + e);
            }
        }

        public string GetAvatarUrl() {
            return IsLoggedIn ? AccountInfo.TitleInfo.AvatarUrl : null;
        }
        #endregion

        #region GetPlayerName
        public string GetPlayerName(string localName = null) {
            // Logged in: the display name, or a guest name built from the PlayFab id when the
            // display name is empty. Logged out: localName, or "Guest" when it is null or empty.
            // Example: logged in, no display name, id "A1B2C3D4" gives "Guest_A1B2C3".
            return IsLoggedIn ? !string.IsNullOrEmpty(AccountInfo.TitleInfo.DisplayName) ? AccountInfo.TitleInfo.DisplayName : GetGuestName(AccountInfo.PlayFabId) : (string.IsNullOrEmpty(localName) ? "Guest" : localName);
        }

        public string GetGuestName(string playFabId) {
            // Takes the first six characters of the id; Substring throws
            // ArgumentOutOfRangeException for ids shorter than six characters.
            return "Guest_" + playFabId.Substring(0, 6);
        }
        #endregion

        #region DeleteUserData
        /// <summary>
        /// Removes the listed keys through UpdateUserData's KeysToRemove. Success updates
        /// UserDataVersion and then raises DeleteUserDataResult(Success); failure raises the
        /// PlayFab error code; before login nothing is raised.
        /// </summary>
        public void DeleteUserData(List<string> keysToRemove) {
            if (!IsLoggedIn)
                return;

            try {
                var request = new UpdateUserDataRequest {
                    KeysToRemove = keysToRemove,
                };
                PlayFabClientAPI.UpdateUserData(request, OnDeleteUserDataSuccess, OnDeleteUserDataError);
            } catch (Exception e) {
                DeleteUserDataResult(PlayFabErrorCode.ServiceAppIdNotSet);
                trackingService.TrackException("DeleteUserData" + e);
            }
        }

        /// <summary>
        /// The version is set before the result event so DeleteUserDataResult subscribers already
        /// read the new UserDataVersion.
        /// </summary>
        void OnDeleteUserDataSuccess(UpdateUserDataResult updateUserDataResult) {
            Debug.Log("OnDeleteUserDataSuccess");
            UserDataVersion = updateUserDataResult.DataVersion;
            DeleteUserDataResult(PlayFabErrorCode.Success);
        }

        void OnDeleteUserDataError(PlayFabError playFabError) {
            Debug.Log("OnDeleteUserDataError " + playFabError);
            DeleteUserDataResult(playFabError.Error);
        }
        #endregion

        #region AnalyticsServerTime
        /// <summary>
        /// Sends a custom player event with no callbacks, so neither success nor failure is
        /// reported; calls before login are dropped.
        /// </summary>
        public void WritePlayerEvent(string eventName, Dictionary<string, object> body) {
            if (!IsLoggedIn)
                return;

            try {
                var request = new WriteClientPlayerEventRequest {
                    EventName = eventName,
                    Body = body
                };
                PlayFabClientAPI.WritePlayerEvent(request, null, null, null);
            } catch (Exception e) {
                trackingService.TrackException("WritePlayerEvent" + e);
            }
        }
        #endregion

        #region PlayFabPurchase
        /// <summary>
        /// Sends a Google Play receipt to PlayFab for validation; the outcome is only logged, and
        /// no event tells callers whether the purchase was accepted.
        /// </summary>
        public void ValidateGooglePlayPurchase(string receiptJson, string signature, string currencyCode, uint purchasePrice) {
            if (!IsLoggedIn)
                return;

            try {
                var request = new ValidateGooglePlayPurchaseRequest {
                    ReceiptJson = receiptJson,
                    Signature = signature,
                    CurrencyCode = currencyCode,
                    PurchasePrice = purchasePrice
                };
                PlayFabClientAPI.ValidateGooglePlayPurchase(request, OnValidateGooglePlayPurchaseSuccess, OnValidateGooglePlayPurchaseError);
            } catch (Exception e) {
                trackingService.TrackException("ValidateGooglePlayPurchase" + e);
            }
        }

        void OnValidateGooglePlayPurchaseSuccess(ValidateGooglePlayPurchaseResult validateGooglePlayPurchaseResult) {
            Debug.Log("ValidateGooglePlayPurchase Success");
        }

        void OnValidateGooglePlayPurchaseError(PlayFabError playFabError) {
            Debug.Log("ValidateGooglePlayPurchase Error " + playFabError);
        }

        /// <summary>
        /// Same flow as ValidateGooglePlayPurchase for an App Store receipt; here PurchasePrice is
        /// an int.
        /// </summary>
        public void ValidateIOSReceipt(string receiptData, string currencyCode, int purchasePrice) {
            if (!IsLoggedIn)
                return;

            try {
                var request = new ValidateIOSReceiptRequest {
                    ReceiptData = receiptData,
                    CurrencyCode = currencyCode,
                    PurchasePrice = purchasePrice
                };
                PlayFabClientAPI.ValidateIOSReceipt(request, OnValidateIOSReceiptSuccess, OnValidateIOSReceiptError);
            } catch (Exception e) {
                trackingService.TrackException("ValidateIOSReceipt" + e);
            }
        }

        void OnValidateIOSReceiptSuccess(ValidateIOSReceiptResult validateGooglePlayPurchaseResult) {
            Debug.Log("ValidateIOSReceipt Success");
        }

        void OnValidateIOSReceiptError(PlayFabError playFabError) {
            Debug.Log("ValidateIOSReceipt Error " + playFabError);
        }
        #endregion

        #region GetTime
        /// <summary>
        /// Requests the server's current time; also called at the end of every successful login.
        /// </summary>
        public void GetTime() {
            if (!IsLoggedIn)
                return;
            
            try {
                PlayFabClientAPI.GetTime(new GetTimeRequest(), OnGetTimeSuccess, OnGetTimeError);
            } catch (Exception e) {
                trackingService.TrackException("GetTime" + e);
            }
        }

        void OnGetTimeSuccess(GetTimeResult getTimeResult) {
            serverTime = getTimeResult.Time;
            // Example: device UTC 12:00:05 and server 12:00:00 give deltaServerTime 5, so
            // subtracting it from DateTime.UtcNow later estimates the server clock.
            deltaServerTime = DateTime.UtcNow.Subtract(serverTime).TotalSeconds;
            Debug.Log("deltaServerTime: " + deltaServerTime);
            ServerTimeUpdated();
        }

        /// <summary>
        /// On failure serverTime keeps its previous value, so HasServerTime stays false if no time
        /// was ever received.
        /// </summary>
        void OnGetTimeError(PlayFabError playFabError) {
            Debug.Log("GetTimeError Error " + playFabError);
        }
        #endregion
    }
}
