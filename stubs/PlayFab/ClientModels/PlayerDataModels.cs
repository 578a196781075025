// Stand-in for the PlayFab SDK's account, user data and combined-info models (PlayFab.ClientModels), written for this project's callers.
using System;
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    public enum UserDataPermission
    {
        Private,
        Public
    }

    /// <summary>
    /// Only the value is kept here; the SDK's record also holds its last update time and
    /// permission.
    /// </summary>
    public class UserDataRecord
    {
        public string Value;
    }

    public class UpdateUserDataRequest
    {
        public Dictionary<string, string> Data;
        public List<string> KeysToRemove;
        public UserDataPermission? Permission;
    }

    public class UpdateUserDataResult
    {
        public uint DataVersion;
    }

    /// <summary>
    /// Fewer flags than the SDK's params, which can also ask for inventories, read-only data and
    /// the player profile.
    /// </summary>
    public class GetPlayerCombinedInfoRequestParams
    {
        public bool GetUserAccountInfo;
        public bool GetUserData;
        public List<string> UserDataKeys;
        public bool GetPlayerStatistics;
        public bool GetTitleData;
    }

    public class GetPlayerCombinedInfoRequest
    {
        /// <summary>Null asks for the logged-in player.</summary>
        public string PlayFabId;
        public GetPlayerCombinedInfoRequestParams InfoRequestParameters;
    }

    public class GetPlayerCombinedInfoResult
    {
        public string PlayFabId;
        public GetPlayerCombinedInfoResultPayload InfoResultPayload;
    }

    public class GetPlayerCombinedInfoResultPayload
    {
        public UserAccountInfo AccountInfo;
        public Dictionary<string, UserDataRecord> UserData;
        public uint UserDataVersion;
        public List<StatisticValue> PlayerStatistics;
        public Dictionary<string, string> TitleData;
    }

    public class UserAccountInfo
    {
        public string PlayFabId;
        public UserTitleInfo TitleInfo;
        /// <summary>Null when no custom id is linked, and for other players.</summary>
        public UserCustomIdInfo CustomIdInfo;
    }

    public class UserTitleInfo
    {
        public string DisplayName;
        public string AvatarUrl;
    }

    public class UserCustomIdInfo
    {
        public string CustomId;
    }

    public class UpdateUserTitleDisplayNameRequest
    {
        public string DisplayName;
    }

    public class UpdateUserTitleDisplayNameResult
    {
        public string DisplayName;
    }

    public class UpdateAvatarUrlRequest
    {
        public string ImageUrl;
    }

    public class EmptyResponse
    {
    }

    public class WriteClientPlayerEventRequest
    {
        public string EventName;
        public Dictionary<string, object> Body;
    }

    public class WriteEventResponse
    {
        public string EventId;
    }

    public class GetTimeRequest
    {
    }

    public class GetTimeResult
    {
        public DateTime Time;
    }
}
