// Stand-in for the game's PlayFab title server (PlayFab), written for this project's callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
    /// <summary>
    /// The game's server, in-process: accounts by custom id, user data with permissions and a data
    /// version, display names, avatar URLs, statistics and leaderboards computed from them, player
    /// events, and title data read from the data folder. Its state lives in server.json under
    /// BRILETEC_PLAYFAB_SERVER_PATH (default: playfab-server beside the program), so a second start
    /// or a fresh install finds the same accounts. Nobody is signed in to Google or Game Center,
    /// and receipts are refused.
    /// </summary>
    public static class PlayFabStandInServer
    {
        const int MinDisplayNameLength = 3;
        const int MaxDisplayNameLength = 25;
        const int DefaultMaxResultsCount = 10;

        public static string ServerFilePath
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("BRILETEC_PLAYFAB_SERVER_PATH");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(AppContext.BaseDirectory, "playfab-server");
                return Path.Combine(dir, "server.json");
            }
        }

        public static string TitleDataFilePath
        {
            get { return Application.streamingAssetsPath + "/PlayFab/TitleData.json"; }
        }

        internal class ServerError : Exception
        {
            public readonly PlayFabError Error;

            public ServerError(PlayFabErrorCode code, string message) : base(message)
            {
                Error = new PlayFabError(code, message);
            }
        }

        internal class State
        {
            public List<Account> Accounts = new List<Account>();
            public List<PlayerEvent> Events = new List<PlayerEvent>();
        }

        internal class Account
        {
            public string PlayFabId;
            public string CustomId;
            public string DisplayName;
            public string AvatarUrl;
            public DateTime Created;
            public DateTime LastLogin;
            public uint DataVersion;
            public Dictionary<string, DataEntry> Data = new Dictionary<string, DataEntry>();
            public Dictionary<string, StatisticEntry> Statistics = new Dictionary<string, StatisticEntry>();
        }

        internal class DataEntry
        {
            public string Value;
            public UserDataPermission Permission;
            public DateTime LastUpdated;
        }

        internal class StatisticEntry
        {
            public int Value;
            public DateTime LastUpdated;
        }

        internal class PlayerEvent
        {
            public string EventId;
            public string PlayFabId;
            public string EventName;
            public Dictionary<string, object> Body;
            public DateTime Timestamp;
        }

        static State Load()
        {
            var path = ServerFilePath;
            if (!File.Exists(path))
                return new State();
            return JsonConvert.DeserializeObject<State>(File.ReadAllText(path)) ?? new State();
        }

        static void Save(State state)
        {
            var path = ServerFilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(state, Formatting.Indented));
        }

        static Account Find(State state, string playFabId)
        {
            var account = state.Accounts.Find(a => a.PlayFabId == playFabId);
            if (account == null)
                throw new ServerError(PlayFabErrorCode.AccountNotFound, "No account with PlayFabId " + playFabId);
            return account;
        }

        static string NewPlayFabId(State state)
        {
            string id;
            do
            {
                id = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant();
            } while (state.Accounts.Exists(a => a.PlayFabId == id));
            return id;
        }

        #region login & links

        internal static LoginResult LoginWithCustomID(LoginWithCustomIDRequest request)
        {
            if (string.IsNullOrEmpty(request.CustomId))
                throw new ServerError(PlayFabErrorCode.InvalidParams, "CustomId is required");

            var state = Load();
            var account = state.Accounts.Find(a => a.CustomId == request.CustomId);
            if (account == null)
            {
                if (request.CreateAccount != true)
                    throw new ServerError(PlayFabErrorCode.AccountNotFound, "User not found");
                var now = DateTime.UtcNow;
                account = new Account { PlayFabId = NewPlayFabId(state), CustomId = request.CustomId, Created = now };
                state.Accounts.Add(account);
            }
            account.LastLogin = DateTime.UtcNow;
            Save(state);

            // The result carries only the PlayFabId and the optional payload: unlike the service,
            // no session ticket, NewlyCreated flag or last-login time is set.
            return new LoginResult
            {
                PlayFabId = account.PlayFabId,
                InfoResultPayload = request.InfoRequestParameters != null ? BuildPayload(state, account, account, request.InfoRequestParameters) : null
            };
        }

        internal static LoginResult LoginWithGoogleAccount(LoginWithGoogleAccountRequest request)
        {
            throw new ServerError(PlayFabErrorCode.NotAuthenticated, "Nobody is signed in to Google Play Games");
        }

        internal static LoginResult LoginWithGameCenter(LoginWithGameCenterRequest request)
        {
            throw new ServerError(PlayFabErrorCode.NotAuthenticated, "Nobody is signed in to Game Center");
        }

        internal static LinkCustomIDResult LinkCustomID(string playFabId, LinkCustomIDRequest request)
        {
            if (string.IsNullOrEmpty(request.CustomId))
                throw new ServerError(PlayFabErrorCode.InvalidParams, "CustomId is required");

            var state = Load();
            var account = Find(state, playFabId);
            var holder = state.Accounts.Find(a => a.CustomId == request.CustomId);
            var force = request.ForceLink == true;

            if (holder != null && holder != account)
            {
                if (!force)
                    throw new ServerError(PlayFabErrorCode.LinkedAccountAlreadyClaimed, "The custom id is linked to another account");
                holder.CustomId = null;
            }
            if (!string.IsNullOrEmpty(account.CustomId) && account.CustomId != request.CustomId && !force)
                throw new ServerError(PlayFabErrorCode.AccountAlreadyLinked, "The account already has a custom id");

            account.CustomId = request.CustomId;
            Save(state);
            return new LinkCustomIDResult();
        }

        internal static LinkGoogleAccountResult LinkGoogleAccount(string playFabId, LinkGoogleAccountRequest request)
        {
            throw new ServerError(PlayFabErrorCode.NotAuthenticated, "Nobody is signed in to Google Play Games");
        }

        internal static LinkGameCenterAccountResult LinkGameCenterAccount(string playFabId, LinkGameCenterAccountRequest request)
        {
            throw new ServerError(PlayFabErrorCode.NotAuthenticated, "Nobody is signed in to Game Center");
        }

        #endregion

        #region player data

        /// <summary>
        /// The requester sees all of its own data; of another player only the public keys and no
        /// custom id.
        /// </summary>
        static GetPlayerCombinedInfoResultPayload BuildPayload(State state, Account requester, Account target, GetPlayerCombinedInfoRequestParams parameters)
        {
            var own = requester == target;
            var payload = new GetPlayerCombinedInfoResultPayload();

            if (parameters.GetUserAccountInfo)
            {
                // Of the account info, only the id, display name, avatar URL and, for the
                // requester's own account, the custom id are filled. Created and LastLogin, though
                // stored on the account, are left out, while the service reports them.
                payload.AccountInfo = new UserAccountInfo
                {
                    PlayFabId = target.PlayFabId,
                    TitleInfo = new UserTitleInfo { DisplayName = target.DisplayName, AvatarUrl = target.AvatarUrl },
                    CustomIdInfo = own && !string.IsNullOrEmpty(target.CustomId) ? new UserCustomIdInfo { CustomId = target.CustomId } : null
                };
            }

            if (parameters.GetUserData)
            {
                payload.UserData = new Dictionary<string, UserDataRecord>();
                foreach (var pair in target.Data)
                {
                    if (!own && pair.Value.Permission != UserDataPermission.Public)
                        continue;
                    if (parameters.UserDataKeys != null && !parameters.UserDataKeys.Contains(pair.Key))
                        continue;
                    // Only Value is copied. The entry's Permission and LastUpdated, which the
                    // service reports on each UserDataRecord, are dropped.
                    payload.UserData[pair.Key] = new UserDataRecord { Value = pair.Value.Value };
                }
                payload.UserDataVersion = target.DataVersion;
            }

            if (parameters.GetPlayerStatistics)
            {
                payload.PlayerStatistics = target.Statistics
                    .Select(s => new StatisticValue { StatisticName = s.Key, Value = s.Value.Value })
                    .ToList();
            }

            // The whole title data file is returned, because the SDK's TitleDataKeys filter is not
            // applied here.
            if (parameters.GetTitleData)
                payload.TitleData = ReadTitleData();

            return payload;
        }

        static Dictionary<string, string> ReadTitleData()
        {
            var path = TitleDataFilePath;
            if (!File.Exists(path))
                return new Dictionary<string, string>();
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>();
        }

        internal static GetPlayerCombinedInfoResult GetPlayerCombinedInfo(string playFabId, GetPlayerCombinedInfoRequest request)
        {
            var state = Load();
            var requester = Find(state, playFabId);
            var target = string.IsNullOrEmpty(request.PlayFabId) ? requester : Find(state, request.PlayFabId);
            return new GetPlayerCombinedInfoResult
            {
                PlayFabId = target.PlayFabId,
                InfoResultPayload = BuildPayload(state, requester, target, request.InfoRequestParameters ?? new GetPlayerCombinedInfoRequestParams())
            };
        }

        /// <summary>
        /// Writes Data with the request's permission (private when none), removes KeysToRemove and
        /// a key whose value is null, and moves the player's data version on by one.
        /// </summary>
        internal static UpdateUserDataResult UpdateUserData(string playFabId, UpdateUserDataRequest request)
        {
            var state = Load();
            var account = Find(state, playFabId);
            var now = DateTime.UtcNow;
            var permission = request.Permission ?? UserDataPermission.Private;

            if (request.Data != null)
            {
                foreach (var pair in request.Data)
                {
                    if (pair.Value == null)
                        account.Data.Remove(pair.Key);
                    else
                        account.Data[pair.Key] = new DataEntry { Value = pair.Value, Permission = permission, LastUpdated = now };
                }
            }
            if (request.KeysToRemove != null)
            {
                foreach (var key in request.KeysToRemove)
                    account.Data.Remove(key);
            }

            account.DataVersion++;
            Save(state);
            return new UpdateUserDataResult { DataVersion = account.DataVersion };
        }

        /// <summary>
        /// Names must be 3 to 25 characters and not held by another account (case ignored).
        /// </summary>
        internal static UpdateUserTitleDisplayNameResult UpdateUserTitleDisplayName(string playFabId, UpdateUserTitleDisplayNameRequest request)
        {
            var name = request.DisplayName;
            if (string.IsNullOrWhiteSpace(name) || name.Length < MinDisplayNameLength || name.Length > MaxDisplayNameLength)
                throw new ServerError(PlayFabErrorCode.InvalidParams, "DisplayName must be between " + MinDisplayNameLength + " and " + MaxDisplayNameLength + " characters");

            var state = Load();
            var account = Find(state, playFabId);
            if (state.Accounts.Exists(a => a != account && string.Equals(a.DisplayName, name, StringComparison.OrdinalIgnoreCase)))
                throw new ServerError(PlayFabErrorCode.NameNotAvailable, "Name not available");

            account.DisplayName = name;
            Save(state);
            return new UpdateUserTitleDisplayNameResult { DisplayName = name };
        }

        internal static EmptyResponse UpdateAvatarUrl(string playFabId, UpdateAvatarUrlRequest request)
        {
            var state = Load();
            Find(state, playFabId).AvatarUrl = request.ImageUrl;
            Save(state);
            return new EmptyResponse();
        }

        internal static WriteEventResponse WritePlayerEvent(string playFabId, WriteClientPlayerEventRequest request)
        {
            if (string.IsNullOrEmpty(request.EventName))
                throw new ServerError(PlayFabErrorCode.InvalidParams, "EventName is required");

            var state = Load();
            Find(state, playFabId);
            var playerEvent = new PlayerEvent
            {
                EventId = Guid.NewGuid().ToString("N"),
                PlayFabId = playFabId,
                EventName = request.EventName,
                Body = request.Body,
                Timestamp = DateTime.UtcNow
            };
            state.Events.Add(playerEvent);
            Save(state);
            return new WriteEventResponse { EventId = playerEvent.EventId };
        }

        internal static GetTimeResult GetTime()
        {
            return new GetTimeResult { Time = DateTime.UtcNow };
        }

        #endregion

        #region receipts

        internal static ValidateGooglePlayPurchaseResult ValidateGooglePlayPurchase(ValidateGooglePlayPurchaseRequest request)
        {
            throw new ServerError(PlayFabErrorCode.InvalidReceipt, "Receipt not valid");
        }

        internal static ValidateIOSReceiptResult ValidateIOSReceipt(ValidateIOSReceiptRequest request)
        {
            throw new ServerError(PlayFabErrorCode.InvalidReceipt, "Receipt not valid");
        }

        #endregion

        #region statistics & leaderboards

        /// <summary>
        /// Each submitted value replaces the player's last one.
        /// </summary>
        internal static UpdatePlayerStatisticsResult UpdatePlayerStatistics(string playFabId, UpdatePlayerStatisticsRequest request)
        {
            var state = Load();
            var account = Find(state, playFabId);
            var now = DateTime.UtcNow;
            if (request.Statistics != null)
            {
                foreach (var update in request.Statistics)
                {
                    if (string.IsNullOrEmpty(update.StatisticName))
                        throw new ServerError(PlayFabErrorCode.InvalidParams, "StatisticName is required");
                    // No aggregation method that the service would apply per statistic, such as
                    // max or sum, is modelled. The value is stored as it comes, and no statistic
                    // version is kept.
                    account.Statistics[update.StatisticName] = new StatisticEntry { Value = update.Value, LastUpdated = now };
                }
            }
            Save(state);
            return new UpdatePlayerStatisticsResult();
        }

        /// <summary>
        /// Every player holding the statistic, highest value first; equal values keep the order in
        /// which they were reached.
        /// </summary>
        static List<Account> Ranking(State state, string statisticName)
        {
            return state.Accounts
                .Where(a => a.Statistics.ContainsKey(statisticName))
                .OrderByDescending(a => a.Statistics[statisticName].Value)
                .ThenBy(a => a.Statistics[statisticName].LastUpdated)
                .ToList();
        }

        static List<PlayerLeaderboardEntry> Entries(List<Account> ranking, string statisticName, int start, int count, PlayerProfileViewConstraints constraints)
        {
            var entries = new List<PlayerLeaderboardEntry>();
            for (var i = start; i < ranking.Count && i < start + count; i++)
            {
                var account = ranking[i];
                entries.Add(new PlayerLeaderboardEntry
                {
                    PlayFabId = account.PlayFabId,
                    DisplayName = account.DisplayName,
                    Position = i,
                    StatValue = account.Statistics[statisticName].Value,
                    Profile = constraints == null ? null : new PlayerProfileModel
                    {
                        DisplayName = constraints.ShowDisplayName ? account.DisplayName : null,
                        AvatarUrl = constraints.ShowAvatarUrl ? account.AvatarUrl : null
                    }
                });
            }
            return entries;
        }

        internal static GetLeaderboardResult GetLeaderboard(string playFabId, GetLeaderboardRequest request)
        {
            if (string.IsNullOrEmpty(request.StatisticName))
                throw new ServerError(PlayFabErrorCode.InvalidParams, "StatisticName is required");

            var state = Load();
            Find(state, playFabId);
            var ranking = Ranking(state, request.StatisticName);
            return new GetLeaderboardResult
            {
                Leaderboard = Entries(ranking, request.StatisticName, Math.Max(0, request.StartPosition), request.MaxResultsCount ?? DefaultMaxResultsCount, request.ProfileConstraints)
            };
        }

        /// <summary>
        /// A window of MaxResultsCount entries with the player in the middle where the ranking
        /// allows; the top of the ranking when the player holds no value.
        /// </summary>
        internal static GetLeaderboardAroundPlayerResult GetLeaderboardAroundPlayer(string playFabId, GetLeaderboardAroundPlayerRequest request)
        {
            if (string.IsNullOrEmpty(request.StatisticName))
                throw new ServerError(PlayFabErrorCode.InvalidParams, "StatisticName is required");

            var state = Load();
            Find(state, playFabId);
            var centre = Find(state, string.IsNullOrEmpty(request.PlayFabId) ? playFabId : request.PlayFabId);
            var ranking = Ranking(state, request.StatisticName);
            var count = request.MaxResultsCount ?? DefaultMaxResultsCount;
            var index = ranking.IndexOf(centre);
            var start = index < 0 ? 0 : Math.Max(0, Math.Min(index - count / 2, ranking.Count - count));
            return new GetLeaderboardAroundPlayerResult
            {
                Leaderboard = Entries(ranking, request.StatisticName, start, count, request.ProfileConstraints)
            };
        }

        #endregion
    }
}
