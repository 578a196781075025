/*
 * Keeps badge data on upgradeable equipment, fish and ships, quest lists with pending rewards,
 * pending timed quests, pending achievements and free shop offers, for other code to read. Start
 * subscribes to the update signals and computes every value once, and Stop removes the same
 * listeners. Each handler rescans its service, rebuilds its field, then raises
 * NotificationUpdateSignal with its notification type unless that type is paused. Currency and
 * player updates fan out to several handlers, so one event can raise several notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Briletec.Definition;
using Zenject;

namespace Briletec {
	
	public class InGameNotificationService {

		[Inject] NotificationUpdateSignal notificationUpdateSignal;
		[Inject] EquipmentService equipmentService;
		[Inject] FishService fishService;
		[Inject] ShipService shipService;
		[Inject] QuestService questService;
		[Inject] PlayerService playerService;
		[Inject] TimedQuestService timedQuestService;
		[Inject] AchievementService achievementService;
		[Inject] ShopService shopService;

		[Inject] EquipmentUpdatedSignal equipmentUpdatedSignal;
		[Inject] FishUpdatedSignal fishUpdatedSignal;
		[Inject] ShipUpdatedSignal shipUpdatedSignal;
		[Inject] CurrencyUpdatedSignal currencyUpdatedSignal;
		[Inject] SpotQuestUpdatedSignal spotQuestUpdatedSignal;
		[Inject] TimedQuestItemUpdatedSignal timedQuestItemUpdatedSignal;
		[Inject] TimedQuestListUpdatedSignal timedQuestListUpdatedSignal;
		[Inject] TimedQuestServiceUpdatedSignal timedQuestServiceUpdatedSignal;
		[Inject] PlayerUpdatedSignal playerUpdatedSignal;
		[Inject] AchievementUpdatedSignal achievementUpdatedSignal;
		[Inject] TimedShopOffersUpdatedSignal timedShopOffersUpdatedSignal;


		/// <summary>
		/// These lists are readonly and are cleared and refilled in place, so callers holding a
		/// reference always see the latest scan.
		/// </summary>
		public readonly List<EquipmentDefinition> EquipmentToUpgrade = new List<EquipmentDefinition>();
		public readonly List<FishDefinition> FishToUpgrade = new List<FishDefinition>();
		public readonly List<QuestListVO> SportsWithOpenQuests = new List<QuestListVO>();
		public bool NewTimedQuests { get; private set; }
		public int PendingTimedQuests { get; private set; }
		/// <summary>
		/// Entries are overwritten per category but never removed, so a category that leaves
		/// TimedQuests keeps its last count.
		/// </summary>
		public readonly Dictionary<TimedQuestCategoryEnum, int> PendingTimedQuestCategories = new Dictionary<TimedQuestCategoryEnum, int>();
		public int UpgradeableShipCount { get; private set; }
		public int PendingAchievements { get; private set; }
		public bool FreeShopItemsAvailable { get; private set;}

		/// <summary>
		/// Notification types whose signal is held back; their values are still recomputed while
		/// paused.
		/// </summary>
		private List<InGameNotificationType> pausedNotifications = new List<InGameNotificationType>();
		
		public void Start() {
			equipmentUpdatedSignal.Listen(OnEquipmentUpdated);
			fishUpdatedSignal.Listen(OnFishUpdated);
			shipUpdatedSignal.Listen(OnShipUpdated);
			currencyUpdatedSignal.Listen(OnCurrencyUpdated);
			spotQuestUpdatedSignal.Listen(OnSpotQuestUpdated);
			timedQuestListUpdatedSignal.Listen(OnTimedQuestListUpdated);
			timedQuestItemUpdatedSignal.Listen(OnTimedQuestItemUpdated);
			timedQuestServiceUpdatedSignal.Listen(OnTimedQuestServiceUpdated);
			playerUpdatedSignal.Listen(OnPlayerUpdated);
			achievementUpdatedSignal.Listen(OnAchievementUpdated);
			timedShopOffersUpdatedSignal.Listen(OnTimedShopOffersUpdated);

			// The first computation runs after subscribing. OnCurrencyUpdated and OnPlayerUpdated
			// are not called because their work is covered by these calls.
			OnEquipmentUpdated();
			OnFishUpdated();
			OnShipUpdated();
			OnSpotQuestUpdated();
			OnTimedQuestServiceUpdated();
            OnAchievementUpdated();
			OnTimedShopOffersUpdated();
		}

		public void Stop() {
			equipmentUpdatedSignal.Unlisten(OnEquipmentUpdated);
			fishUpdatedSignal.Unlisten(OnFishUpdated);
			shipUpdatedSignal.Unlisten(OnShipUpdated);
			currencyUpdatedSignal.Unlisten(OnCurrencyUpdated);
			spotQuestUpdatedSignal.Unlisten(OnSpotQuestUpdated);
			timedQuestListUpdatedSignal.Unlisten(OnTimedQuestListUpdated);
			timedQuestItemUpdatedSignal.Unlisten(OnTimedQuestItemUpdated);
			// Player, achievement and timed shop listeners registered in Start are removed here too.
			timedQuestServiceUpdatedSignal.Unlisten(OnTimedQuestServiceUpdated);
			playerUpdatedSignal.Unlisten(OnPlayerUpdated);
			achievementUpdatedSignal.Unlisten(OnAchievementUpdated);
			timedShopOffersUpdatedSignal.Unlisten(OnTimedShopOffersUpdated);
		}

		/// <summary>
		/// Distinct after Add keeps at most one entry per type. Pausing a type twice and then
		/// resuming it once leaves it unpaused.
		/// </summary>
		public void PauseNotification(InGameNotificationType inGameNotificationType) {
			pausedNotifications.Add(inGameNotificationType);
            pausedNotifications = pausedNotifications.Distinct().ToList();
		}

		/// <summary>
		/// Resuming raises no signal, so listeners only hear of changes made while paused at the
		/// type's next update.
		/// </summary>
		public void ResumeNotification(InGameNotificationType inGameNotificationType) {
			pausedNotifications.Remove(inGameNotificationType);
		}

		private void FireNotification(InGameNotificationType inGameNotificationType) {
			// A negative index means the type is not paused.
			if (pausedNotifications.IndexOf(inGameNotificationType) < 0) {
                notificationUpdateSignal.Fire(new NotificationUpdateSignal.Parameter(inGameNotificationType));
			}
		}

		/// <summary>
		/// Ship eligibility depends on PlayerLevel, so ships are rescanned along with timed quests.
		/// </summary>
		private void OnPlayerUpdated() {
			OnTimedQuestServiceUpdated();
            OnShipUpdated();
		}

		/// <summary>
		/// The parameter is ignored. A currency change rescans all three upgrade groups and raises
		/// up to three signals.
		/// </summary>
		private void OnCurrencyUpdated(CurrencyUpdatedSignal.Parameter parameter) {
            OnEquipmentUpdated();
            OnFishUpdated();
            OnShipUpdated();
		}

		/// <summary>
		/// The optional parameter lets Start call this directly and lets it match signals that
		/// carry a value. The value itself is ignored and the whole collection is rescanned.
		/// </summary>
		private void OnEquipmentUpdated(EquipmentVO param = null ) {
			EquipmentToUpgrade.Clear();
            foreach (EquipmentVO equipmentVO in equipmentService.EquipmentCollection.Values) {
                // Equipment needs both the definition flag and the card check, while fish below
                // need only the card check.
                if (equipmentVO.Definition.IsUpgradeable && equipmentVO.CollectionCard.CanBeUpgraded)
                {
                    EquipmentToUpgrade.Add(equipmentVO.Definition);
                }
            }
			FireNotification(InGameNotificationType.EQUIPMENT_UPGRADE);
		}

		private void OnFishUpdated(FishVO param = null) {
			FishToUpgrade.Clear();
			foreach (FishVO fishVO in fishService.FishCollection.Values) {
                if (fishVO.CollectionCard.CanBeUpgraded)
                {
                    FishToUpgrade.Add(fishVO.Definition);
                }
			}
			FireNotification(InGameNotificationType.FISH_UPGRADE);
		}

		private void OnShipUpdated(ShipVO value = null) {
			UpgradeableShipCount = 0;
			foreach (ShipVO shipVO in shipService.ShipCollection.Values) {
				// A ship is counted only if the player has reached its level. For example,
				// MinPlayerLevel 5 at player level 4 is skipped.
				if(shipVO.CanBeUpgraded && shipVO.MinPlayerLevel <= playerService.PlayerLevel ) {
					UpgradeableShipCount++;
				}
			}
			FireNotification(InGameNotificationType.SHIP_UPGRADE);
		}

		private void OnSpotQuestUpdated(QuestVO param = null) {
			SportsWithOpenQuests.Clear();
			// Only quest lists with at least one pending reward are kept. The map keys are not
			// used.
			foreach (KeyValuePair<int, QuestListVO> keyValuePair in questService.SpotQuestMap) {
				QuestListVO questListVO = keyValuePair.Value;
				if (questListVO.GetPendingQuestRewardCount() > 0) {
					SportsWithOpenQuests.Add(questListVO);
				}
			}
			FireNotification(InGameNotificationType.QUEST_UPDATED);
		}

		/// <summary>
		/// Single-item and list updates both trigger a full recount of every timed quest list.
		/// </summary>
		private void OnTimedQuestItemUpdated(TimedQuestItemVO timedQuestItemVO) {
			OnTimedQuestServiceUpdated();
		}

		private void OnTimedQuestListUpdated(TimedQuestListVO timedQuestListVO) {
			OnTimedQuestServiceUpdated();
		}

		private void OnTimedQuestServiceUpdated() {
			// NewTimedQuests is true until the service reports that quests were shown today.
			NewTimedQuests = !timedQuestService.HasDisplayedQuestsToday();
			PendingTimedQuests = 0;
			foreach (TimedQuestListVO timedQuestListVO in timedQuestService.TimedQuests.Values) {
				int pendingCategoryQuests = timedQuestListVO.GetPendingQuestCount();
				// A list whose own status is REWARD_PENDING adds one more. For example, 2 pending
				// quests plus the list reward gives 3 for that category and 3 toward the total.
				if(timedQuestListVO.QuestStatus == QuestStatusEnum.REWARD_PENDING) {
					pendingCategoryQuests++;
				}
				PendingTimedQuests += pendingCategoryQuests;
				PendingTimedQuestCategories[timedQuestListVO.TimedQuestCategory] = pendingCategoryQuests;
			}
			FireNotification(InGameNotificationType.TIMED_QUESTS_UPDATED);
		}

        private void OnAchievementUpdated(AchievementVO achievementVO = null)
        {
            // The service returns the count, and it is stored as given.
            PendingAchievements = achievementService.GetPendingAchievements();
            FireNotification(InGameNotificationType.ACHIEVEMENTS_UPDATED);
        }

        private void OnTimedShopOffersUpdated() {
            // Only whether the count is above zero is kept. For example, 0 gives false and 2 gives
            // true.
            FreeShopItemsAvailable = shopService.FreeOffersAvailable() > 0;
            FireNotification(InGameNotificationType.SHOP_FREE_OFFER);
        }
	}
}
