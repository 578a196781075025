/*
 * Turns game events into analytics records. Most Track methods build a key-value dictionary and
 * pass it to TrackEvent, which sends the same event to Unity Analytics and to PlayFabService. A
 * few, namely app loading steps, timeouts and the one-argument TrackException, go to Unity
 * Analytics only. Initialize subscribes to the app pause signal and to Unity's log callback, so
 * logged exceptions and the app going to background are reported without explicit calls. Several
 * event ids embed a spot id, level or enum name, giving one event name per value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using Zenject;
using LogType = UnityEngine.LogType;

namespace Briletec {
  public class TrackingService : IInitializable {

    [Inject] PlayerService playerService;
    [Inject] CurrencyService currencyService;
    [Inject] PlayFabService playFabService;
    [Inject] ApplicationPauseStatusChangedSignal applicationPauseStatusChangedSignal;
    [Inject] PopupWasOpenedSignal popupWasOpenedSignal;
    
    /// <summary>
    /// A null id is ignored, and Analytics.SetUserId is not called.
    /// </summary>
    public void SetUserId(string userId) {
      if (userId != null) {
        Analytics.SetUserId(userId);
      }
    }

    /// <summary>
    /// eventData may be null for events without parameters, such as ShareApp, and that null is
    /// handed to both backends.
    /// </summary>
    void TrackEvent(string trackingEventId, Dictionary <string, object> eventData) {
      UnityTracking(trackingEventId, eventData);
      PlayfabTracking(trackingEventId, eventData);
    }

    void UnityTracking(string trackingEventId, IDictionary <string, object> eventData) {
      // Any exception from Unity Analytics is caught here, so a failing call does not propagate to
      // the caller.
      try {
        Analytics.CustomEvent(trackingEventId, eventData);
      } catch (Exception) {
        
      }
    }

    void PlayfabTracking(string trackingEventId, Dictionary <string, object> eventData) {
      try {
        playFabService.WritePlayerEvent(trackingEventId, eventData);
      } catch (Exception) {
        // A PlayFab failure is reported through the Unity-only TrackException overload, so the
        // report does not go back through PlayFab.
        TrackException("PlayfabTracking");
      }
    }

    /// <summary>
    /// Builds one line such as TrackingEvent: OpenShop Target: Coins from the id and each key-value
    /// pair, then logs it as a warning.
    /// </summary>
    void LogTrackingEvent(string trackingEventId, Dictionary <string, object> eventData) {
      var s = "TrackingEvent: " + trackingEventId;
      if (eventData != null) {
        foreach (var pair in eventData) {
          s += " " + pair.Key + ": " + pair.Value;
        }  
      }
      Debug.LogWarning(s);
    }

    public void Initialize() {
      applicationPauseStatusChangedSignal.Listen(OnApplicationPaused);
      // Receives every Unity log message; OnLog decides which ones become events.
      Application.logMessageReceived += OnLog;
    }

    void OnLog(string condition, string stacktrace, LogType logType) {
      // Only LogType.Exception produces an event. Asserts, errors, plain logs and warnings are
      // ignored.
      switch (logType) {
        case LogType.Assert:
          break;
        case LogType.Error:
          break;
        case LogType.Exception:
          TrackException(condition, stacktrace);
          break;
        case LogType.Log:
          break;
        case LogType.Warning:
          break;
      }
    }

    void OnApplicationPaused(ApplicationPauseStatusChangedSignal.Parameter parameter) {
      // Tracks only when both IsPause and NextPauseIsExit are true. Resumes and other pauses send
      // nothing.
      if (parameter.IsPause && parameter.NextPauseIsExit) {
        TrackAppInBackground();
      }
    }

    public void TrackAppLoading(AppLoadingStep step) {
      var param = new Dictionary<string, object> {
        {"Step", step.ToString()}
      };
      // Loading steps go to Unity Analytics only, not to PlayFab.
      UnityTracking("AppLoading", param);
    }
    public void TrackAppStart(float startupTime) {
      var param = new Dictionary<string, object> {
        {"StartupTime", startupTime}
      };
      TrackEvent("AppStart", param);
    }


    public void TrackOldVersion() {
      var param = new Dictionary<string, object> {
        {"VersionCode", VersionHelper.GetVersionCode(Application.version)}
      };
      TrackEvent("OldVersion", param);
    }

    public void TrackAppStartFromNotification(int notificationId) {
      var param = new Dictionary<string, object> {
        {"Notification", ((InGameNotificationType) notificationId).ToString()}
      };
      TrackEvent("AppStartFromNotification", param);
    }

    public void TrackLessonType(LessonType lessonType) {
      var param = new Dictionary<string, object> {
        {"LessonType", lessonType.ToString()}
      };
      TrackEvent("LessonType", param);
    }

    public void TrackLessonStep(LessonStep lessonStep) {
      var param = new Dictionary<string, object> {
        {"LessonStep", lessonStep.ToString()}
      };
      TrackEvent("LessonStep", param);
    }

    public void TrackCatchFish(bool success, int fishId, int spotId, int size, float difficulty, bool usedSlowmo,  bool usedsuperPull) {
      var param = new Dictionary<string, object> {
        {"FishId", fishId},
        {"SpotId", spotId},
        {"Size", size},
        {"Difficulty", difficulty},
        {"UsedSlowmo", usedSlowmo},
        {"UsedSuperPull", usedsuperPull},
      };
      // The outcome is encoded in the event id, giving CatchFish_Success or CatchFish_Fail with
      // the same parameters.
      TrackEvent(success ? "CatchFish_Success" : "CatchFish_Fail", param);
    }

    public void TrackRetryFish(bool buyRetry) {
      var param = new Dictionary<string, object> {
        {"BuyRetry", buyRetry}
      };
      TrackEvent("RetryFish", param);
    }

    public void TrackRunStart(int spotId, string castResult, int baitId) {
      var param = new Dictionary<string, object> {
        {"CastResult", castResult},
        {"BaitId", baitId},
      };
      // The spot id is part of the event name, so spot 3 is recorded as RunStart_3, and the spot
      // is not repeated in the parameters.
      TrackEvent("RunStart_" + spotId, param);
    }

    public void TrackRunEnd(int spotId, float successRate, int xp, int sc, bool doubleReward) {
      var param = new Dictionary<string, object> {
        {"SuccessRate", successRate},
        {"Xp", xp},
        {"Sc", sc},
        {"Double", doubleReward},
      };
      // As with RunStart, spot 3 becomes the event RunEnd_3.
      TrackEvent("RunEnd_" + spotId, param);
    }

    public void TrackOutOfMoves(bool buyMoreMoves) {
      var param = new Dictionary<string, object> {
        {"BuyMoreMoves", buyMoreMoves}
      };
      TrackEvent("OutOfMoves", param);
    }

    public void TrackLevelUp(int level) {
      // Snapshot of play time, session count and SC and HC balances at the moment of the level-up.
      // Level 5 becomes the event LevelUp_5.
      var param = new Dictionary<string, object> {
        {"PlayTime", playerService.GetTotalPlayTime()},
        {"Sessions", playerService.GetTotalSessionCount()},
        {"Sc", currencyService.GetCurrency(CurrencyType.SC).Amount},
        {"Hc", currencyService.GetCurrency(CurrencyType.HC).Amount},
      };
      TrackEvent("LevelUp_" + level, param);
    }

    public void TrackUnlockSpot(int spotId) {
      var param = new Dictionary<string, object> {
        {"PlayTime", playerService.GetTotalPlayTime()},
        {"Sessions", playerService.GetTotalSessionCount()},
        {"Sc", currencyService.GetCurrency(CurrencyType.SC).Amount},
        {"Hc", currencyService.GetCurrency(CurrencyType.HC).Amount},
        {"Xp", playerService.Xp},
      };
      TrackEvent("UnlockSpot_" + spotId, param);
    }

    public void TrackBuyProduct(string productDefinitionProductId) {
      var param = new Dictionary<string, object> {
        { "ProductId", productDefinitionProductId}
      };
      TrackEvent("BuyProduct", param);
    }

    public void TrackUseBooster(string boosterType) {
      var param = new Dictionary<string, object> {
        { "BoosterType", boosterType }
      };
      TrackEvent("UseBooster", param);
    }

    public void TrackUpgradeEquipment(int id, int level) {
      var param = new Dictionary<string, object> {
        { "Id", id },{ "Level", level }
      };
      TrackEvent("UpgradeEquipment", param);
    }

    public void TrackUpgradeFish(int id, int level) {
      var param = new Dictionary<string, object> {
        { "Id", id },{ "Level", level }
      };
      TrackEvent("UpgradeFish", param);
    }

    public void TrackUpgradeShip(int id, int level) {
      var param = new Dictionary<string, object> {
        { "Id", id },{ "Level", level }
      };
      TrackEvent("UpgradeShip", param);
    }

    public void TrackOpenShop(string target) {
      var param = new Dictionary<string, object> {
        { "Target", target }
      };
      TrackEvent("OpenShop", param);
    }

    public void TrackTimedQuestComplete(TimedQuestCategoryEnum timedQuestCategory) {
      // The enum name is interpolated into the id, and no parameters are sent.
      TrackEvent($"TimedQuestComplete_{timedQuestCategory}", null);
    }

    public void TrackCompleteAchievement(AchievementId achievementId) {
      var param = new Dictionary<string, object> {
        { "PlayTime", playerService.GetTotalPlayTime() },
        { "Sessions", playerService.GetTotalSessionCount() },
      };
      TrackEvent($"GetAchievement_{achievementId}", param);
    }

    public void TrackOpenScreen(string sreenName) {
      var param = new Dictionary<string, object> {
        { "SreenName", sreenName }
      };
      TrackEvent("OpenScreen", param);
    }

    public void TrackCollectActivityChest() {
      TrackEvent("CollectActivityChest", null);
    }

    public void TrackShipCollect(int spotId) {
      var param = new Dictionary<string, object> {
        {"SpotId", spotId},
      };
      TrackEvent("ShipCollect", param);
    }

    public void TrackShipSend(int spotId) {
      var param = new Dictionary<string, object> {
        {"SpotId", spotId},
      };
      TrackEvent("ShipSend", param);
    }

    public void TrackSkipFishing(int price) {
      // Skips with a price of 0 or less are not tracked.
      if (price <= 0) { return; }
      var param = new Dictionary<string, object> {
        {"Price", price},
      };
      TrackEvent("CollectSkipFishing", param);
    }

    public void TrackSkipFishgroundRecover(int price) {
      if (price <= 0) { return; }
      var param = new Dictionary<string, object> {
        {"Price", price},
      };
      TrackEvent("SkipFishgroundRecover", param);
    }

    public void TrackAppInBackground() {
      var energyCurrency = currencyService.GetCurrency(CurrencyType.ENERGY);
      // No event is sent when the ENERGY currency is not found.
      if (energyCurrency != null) {
        var param = new Dictionary<string, object> {
          {"Energy", energyCurrency.Amount},
        };
        TrackEvent("AppInBackground", param);
      }
    }

    public void TrackException(string condition, string stacktrace) {
      // Both texts are cut to 1000 characters before sending.
      var param = new Dictionary<string, object> {
        {"condition", Truncate(condition, 1000)},
        {"stacktrace", Truncate(stacktrace, 1000)},
      };
      TrackEvent("AppException", param);
    }

    // error means something is wrong with the data -> balancing/programmer fault
    public void TrackError(string condition, string stacktrace) {
      var param = new Dictionary<string, object> {
        {"condition", Truncate(condition, 1000)},
        {"stacktrace", Truncate(stacktrace, 1000)},
      };
      TrackEvent("AppError", param);
    }

    static string Truncate(string value, int maxLength) {
      // Null and short strings come back unchanged, while a 1500-character string is cut to its
      // first 1000.
      if (value == null || value.Length <= maxLength) {
        return value;
      }
      return value.Substring(0, maxLength);
    }

    public void TrackRatingLike(bool like) {
      var param = new Dictionary<string, object> {
        {"Like", like},
      };
      TrackEvent("RatingLike", param);
    }

    public void TrackRatingToStore(bool rate) {
      var param = new Dictionary<string, object> {
        {"Rate", rate},
      };
      TrackEvent("RatingToStore", param);
    }

    public void TrackRatingFeedback(bool giveFeedback) {
      var param = new Dictionary<string, object> {
        {"GiveFeedback", giveFeedback},
      };
      TrackEvent("RatingFeedback", param);
    }

    public void TrackShareApp() {
      TrackEvent("ShareApp", null);
    }

    public void TrackShareFish(int fishId) {
      var param = new Dictionary<string, object> {
        {"FishId", fishId},
      };
      TrackEvent("ShareFish", param);
    }

    public void TrackGameCenterAvailability(bool hasGameCenter) {
      var param = new Dictionary<string, object> {
        {"HasGameCenter", hasGameCenter},
      };
      TrackEvent("GameCenterAvailability", param);
    }

    public void TrackGooglePlayAvailability(bool hasGooglePlay) {
      var param = new Dictionary<string, object> {
        {"HasGooglePlay", hasGooglePlay},
      };
      TrackEvent("TrackGooglePlayAvailability", param);
    }

    public void TrackAskNameChange(bool accept) {
      var param = new Dictionary<string, object> {
        {"Accept", accept},
      };
      TrackEvent("AskNameChange", param);
    }

    public void TrackTimeout(string timeoutName) {
      var param = new Dictionary<string, object> {
        {"TimeoutName", timeoutName},
      };
      // Timeouts go to Unity Analytics only.
      UnityTracking("TimeoutEvent", param);
    }

    /// <summary>
    /// Unity-only overload that records just a name under ExceptionEvent. It is separate from the
    /// AppException event sent to both backends by the two-argument overload.
    /// </summary>
    public void TrackException(string exeptionName) {
      var param = new Dictionary<string, object> {
        {"Exception", exeptionName},
      };
      UnityTracking("ExceptionEvent", param);
    }
  }
}
