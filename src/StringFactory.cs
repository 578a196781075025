using Zenject;

namespace Briletec
{
    /// <summary>
    /// Builds the display strings for game objects through L10N. Names come from text ids made of
    /// a family and the object's id or enum name, e.g. "FishName_1000" or "RarityName_EPIC";
    /// texts with values take them as {0}, {1}.
    /// </summary>
    public class StringFactory
    {
        [Inject]
        private FishService fishService;

        public StringFactory()
        {
        }

        /// <summary>
        /// With withRarity the rarity name goes in front, e.g. "Epic Pike".
        /// </summary>
        public string GetItemName(IItem item, bool withRarity)
        {
            string name = GetItemName(item.ItemType, item.ItemId);
            return withRarity ? GetRarityName(item.Rarity) + " " + name : name;
        }

        public string GetItemName(ProductItem productItem)
        {
            return GetItemName(productItem.ItemType, productItem.ItemId);
        }

        /// <summary>
        /// ItemId is read as currency, booster or environment depending on the item type, as in
        /// ProductItem.
        /// </summary>
        public string GetItemName(ItemTypeEnum itemType, int itemId)
        {
            switch (itemType)
            {
                case ItemTypeEnum.CURRENCY:
                    return GetCurrencyName((CurrencyType)itemId);
                case ItemTypeEnum.FISH:
                    return GetFishName(itemId, false);
                case ItemTypeEnum.EQUIPMENT:
                    return L10N.GetTextId("EquipmentName_" + itemId);
                case ItemTypeEnum.BOOSTER:
                    return GetBoosterName((BoosterType)itemId);
                case ItemTypeEnum.EQUIPMENT_SET:
                    return GetEquipmentSetName((EnvironmentCategoryEnum)itemId);
                case ItemTypeEnum.GACHA_BOX:
                    return L10N.GetTextId("GachaBoxName_" + itemId);
                default:
                    return L10N.GetTextId("Common_Unknown");
            }
        }

        /// <summary>
        /// The flag works as in GetItemName: with it, the fish's rarity goes in front.
        /// </summary>
        public string GetFishName(int fishId, bool withRarity)
        {
            string name = L10N.GetTextId("FishName_" + fishId);
            return withRarity ? GetRarityName(fishService.GetFish(fishId).Rarity) + " " + name : name;
        }

        public string GetFishSizeString(float size)
        {
            return L10N.GetTextId("Common_SizeValue", L10N.FormatNumber(size));
        }

        public string GetFishEnvironmentName(EnvironmentCategoryEnum environmentCategory)
        {
            return L10N.GetTextId("EnvironmentName_" + environmentCategory);
        }

        public string GetFishgrondStateString(FishgroundStateEnum fishgroundState)
        {
            return L10N.GetTextId("FishgroundState_" + fishgroundState);
        }

        public string GetSpotName(int spotId)
        {
            return L10N.GetTextId("SpotName_" + spotId);
        }

        /// <summary>
        /// {0} is the quest's counter target, {1} what it counts: the fish name, rarity name or size
        /// category, empty for the other types.
        /// </summary>
        public string GetSpotQuestDescription(QuestVO questVO)
        {
            string condition;
            switch (questVO.Definiton.QuestType)
            {
                case QuestTypeEnum.FISH_COUNT_ID:
                    condition = GetFishName(questVO.Definiton.ConditionId, false);
                    break;
                case QuestTypeEnum.FISH_COUNT_RARITY:
                    condition = GetRarityName(questVO.Definiton.ConditionRarity);
                    break;
                case QuestTypeEnum.FISH_COUNT_SIZE:
                    condition = questVO.Definiton.ConditionSize.ToString();
                    break;
                default:
                    condition = string.Empty;
                    break;
            }
            return L10N.GetTextId("SpotQuestDescription_" + questVO.Definiton.QuestType, L10N.FormatNumber(questVO.Definiton.Counter), condition);
        }

        /// <summary>
        /// {0} is the counter target, {1} what CounterSpecificId stands for: the fish name, rarity
        /// name or size category, empty for the other types.
        /// </summary>
        public string GetTimedQuestDescription(TimedQuestItemVO timedQuestItemVO)
        {
            string condition;
            switch (timedQuestItemVO.TimedQuestType)
            {
                case TimedQuestTypeEnum.FISH_COUNT_ID:
                    condition = GetFishName(timedQuestItemVO.CounterSpecificId, false);
                    break;
                case TimedQuestTypeEnum.FISH_COUNT_RARITY:
                    condition = GetRarityName((RarityEnum)timedQuestItemVO.CounterSpecificId);
                    break;
                case TimedQuestTypeEnum.FISH_COUNT_SIZE:
                    condition = ((FishSizeCategoryEnum)timedQuestItemVO.CounterSpecificId).ToString();
                    break;
                default:
                    condition = string.Empty;
                    break;
            }
            return L10N.GetTextId("TimedQuestDescription_" + timedQuestItemVO.TimedQuestType, L10N.FormatNumber(timedQuestItemVO.CounterTarget), condition);
        }

        public string GetAchievementTitle(AchievementVO achievementVO)
        {
            return L10N.GetTextId("AchievementTitle_" + achievementVO.AchievementId);
        }

        /// <summary>
        /// {0} is the counter target, {1} what TargetId stands for: the boss fish name, rarity
        /// name, size category, set name or region name, empty for the other types.
        /// </summary>
        public string GetAchievementDescription(AchievementVO achievementVO)
        {
            string target;
            switch (achievementVO.AchievementType)
            {
                case AchievementType.CATCH_BOSSFISH:
                    target = GetFishName(achievementVO.TargetId, false);
                    break;
                case AchievementType.CATCH_FISH_RARITY:
                    target = GetRarityName((RarityEnum)achievementVO.TargetId);
                    break;
                case AchievementType.CATCH_FISH_SIZE:
                    target = ((FishSizeCategoryEnum)achievementVO.TargetId).ToString();
                    break;
                case AchievementType.GET_SET:
                    target = GetEquipmentSetName((EnvironmentCategoryEnum)achievementVO.TargetId);
                    break;
                case AchievementType.COMPLETE_COLLECTION:
                    target = GetFishEnvironmentName((EnvironmentCategoryEnum)achievementVO.TargetId);
                    break;
                default:
                    target = string.Empty;
                    break;
            }
            return L10N.GetTextId("AchievementDescription_" + achievementVO.AchievementType, L10N.FormatNumber(achievementVO.CounterTarget), target);
        }

        public string GetBoosterName(BoosterType boosterType)
        {
            return L10N.GetTextId("BoosterName_" + boosterType);
        }

        public string GetBoosterDescription(BoosterType boosterType)
        {
            return L10N.GetTextId("BoosterDescription_" + boosterType);
        }

        public string GetCurrencyName(CurrencyType currencyType)
        {
            return L10N.GetTextId("CurrencyName_" + currencyType);
        }

        public string GetProductName(string productId)
        {
            return L10N.GetTextId("ProductName_" + productId);
        }

        public string GetRarityName(RarityEnum rarity)
        {
            return L10N.GetTextId("RarityName_" + rarity);
        }

        public string GetLeaderboardName(LeaderboardId leaderboardId)
        {
            return L10N.GetTextId("LeaderboardName_" + leaderboardId);
        }

        /// <summary>
        /// A factor as a whole percentage without any text around it, e.g. 1.05 gives "105%".
        /// </summary>
        public string GetPercentStringPlain(float value)
        {
            return UnityEngine.Mathf.RoundToInt(value * 100) + "%";
        }

        /// <summary>
        /// Unlimited items show "∞". With withAmountText the count goes into the "Common_Amount"
        /// text, otherwise it shows as the plain number.
        /// </summary>
        public string GetEquipmentAmountString(EquipmentVO equipmentVO, bool withAmountText)
        {
            if (equipmentVO.Definition.IsUnlimited)
                return "∞";

            string amount = L10N.FormatNumber(equipmentVO.Amount);
            return withAmountText ? L10N.GetTextId("Common_Amount", amount) : amount;
        }

        public string GetEquipmentDescription(EquipmentVO equipmentVO)
        {
            return L10N.GetTextId("EquipmentDescription_" + equipmentVO.Definition.Id);
        }

        public string GetEquipmentSetName(EnvironmentCategoryEnum environmentCategory)
        {
            return L10N.GetTextId("EquipmentSetName_" + environmentCategory);
        }

        public string GetEquipmentTypeName(EquipmentTypeEnum equipmentType)
        {
            return L10N.GetTextId("EquipmentTypeName_" + equipmentType);
        }

        public string GetEquipmentStatDescription(EquipmentStatEnum equipmentStat)
        {
            return L10N.GetTextId("EquipmentStatDescription_" + equipmentStat);
        }

        /// <summary>
        /// {0} is the stat value.
        /// </summary>
        public string GetEquipmentStatLongText(EquipmentStatEnum equipmentStat, float value)
        {
            return L10N.GetTextId("EquipmentStatLong_" + equipmentStat, L10N.FormatNumber(value));
        }

        /// <summary>
        /// {0} is the stat value.
        /// </summary>
        public string GetEquipmentStatShortText(EquipmentStatEnum equipmentStat, float value)
        {
            return L10N.GetTextId("EquipmentStatShort_" + equipmentStat, L10N.FormatNumber(value));
        }
    }
}
