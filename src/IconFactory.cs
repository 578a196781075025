/*
 * Turns game items, enum values and quest data into sprites. It builds a sprite name from a fixed
 * prefix plus an id or enum name, then loads that name from the "contentimages" or "ui" asset
 * bundle. Loads are memoised in a dictionary keyed by bundle and sprite name. CreateItemIcon
 * dispatches on the item type to the specific builders. The quest methods write into Image
 * components the caller supplies instead of returning a sprite, and reset the badge and tint
 * before choosing the new sprite.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec {
    /// <summary>
    /// Loads sprites from asset bundles by naming rule. Every path goes through CreateSprite, so a
    /// missing asset gives "icon_unknown" from the "ui" bundle instead of null, unless that sprite
    /// is missing as well.
    /// </summary>
    public class IconFactory {
        /// <summary>
        /// Set by Zenject injection after construction. The asset bundle service backs every load,
        /// the gacha service names gacha box sprites, and the fish service decides a fish quest
        /// icon's tint.
        /// </summary>
        [Inject] private AssetBundleService assetBundleService;
        [Inject] private GachaBoxService gachaBoxService;
        [Inject] private FishService fishService;

        /// <summary>
        /// Keys have the form bundle + "___" + sprite name. A stored null counts as a miss in
        /// CreateSprite, so a missing asset is requested again on every call.
        /// </summary>
        private Dictionary<string, Sprite> spriteCache = new Dictionary<string, Sprite>();

        /// <summary>
        /// When false, every call loads from the asset bundle service and the cache is neither read
        /// nor written.
        /// </summary>
        private bool useCache = true;


        private Sprite CreateSprite(string assetBundleName, string spriteName) {
            Sprite result;
            if (useCache) {
                // For example, bundle "ui" and sprite "Currency_HC" give the key
                // "ui___Currency_HC".
                string cacheId = assetBundleName + "___" + spriteName;
                spriteCache.TryGetValue(cacheId, out result);
                // TryGetValue leaves result null on a miss, and Unity's null comparison also
                // treats a destroyed sprite as null. In either case the sprite is reloaded and the
                // entry overwritten.
                if (result == null) {
                    result = assetBundleService.LoadAsset<Sprite>(assetBundleName, spriteName);
                    spriteCache[cacheId] = result;
                }
            } else {
                result = assetBundleService.LoadAsset<Sprite>(assetBundleName, spriteName);
            }

            // The name check stops recursion. If icon_unknown in "ui" is itself missing,
            // CreateUnknownSprite would call back here with the same names forever, so null is
            // returned instead.
            return result ?? (assetBundleName == "ui" && spriteName == "icon_unknown" ? null : CreateUnknownSprite());
        }

        public Sprite CreateItemIcon(IItem item) {
            return CreateItemIcon(item.ItemType, item.ItemId);
        }
        

        public Sprite CreateItemIcon(ProductItem productItem) {
            return CreateItemIcon(productItem.ItemType, productItem.ItemId);
        }

        /// <summary>
        /// The int id is reinterpreted as an enum for currency, equipment set and booster. A C#
        /// enum value with no named member formats as its number, so id 99 for a currency with no
        /// such member looks up "Currency_99".
        /// </summary>
        public Sprite CreateItemIcon(ItemTypeEnum itemType, int itemId) {
            Sprite result;
            switch (itemType) {
                case ItemTypeEnum.CURRENCY:
                    result = CreateCurrencyIcon((CurrencyType) itemId);
                    break;
                case ItemTypeEnum.EQUIPMENT:
                    result = CreateEquiptmentIcon(itemId);
                    break;
                case ItemTypeEnum.EQUIPMENT_SET:
                    result = CreateEquiptmentSetIcon((EnvironmentCategoryEnum) itemId);
                    break;
                case ItemTypeEnum.FISH:
                    result = CreateFishIcon(itemId);
                    break;
                case ItemTypeEnum.BOOSTER:
                    result = CreateBoosterIcon((BoosterType) itemId);
                    break;
                case ItemTypeEnum.GACHA_BOX:
                    result = CreateGachaBoxIcon(itemId);
                    break;
                default:
                    result = CreateUnknownSprite();
                    break;
            }

            return result;
        }

        private Sprite CreateUnknownSprite() {
            return CreateSprite("ui", "icon_unknown");
        }

        public Sprite CreateEquiptmentIcon(int itemId) {
            return CreateSprite("contentimages", "EQUIPMENT_" + itemId);
        }

        public Sprite CreateEquiptmentSetIcon(EnvironmentCategoryEnum environmentCategory) {
            return CreateSprite("contentimages", "EQUIPMENT_SET_" + environmentCategory);
        }

        public Sprite CreateFishIcon(int itemId) {
            return CreateSprite("contentimages", "FISH_" + itemId);
        }

        public Sprite CreateEnvironmentEquipmentIcon(EnvironmentCategoryEnum environmentCategory, EquipmentTypeEnum equipmentTypeEnum) {
            return CreateSprite("contentimages", "EQUIPMENT_" + environmentCategory + "_" + equipmentTypeEnum);
        }

        public Sprite CreateCurrencyIcon(CurrencyType currencyType) {
            return CreateSprite("ui", "Currency_" + currencyType);
        }

        public Sprite CreateBoosterIcon(BoosterType boosterType) {
            return CreateSprite("ui", "Booster_" + boosterType);
        }

        public Sprite CreateEnvironmentCategoryIcon(EnvironmentCategoryEnum environmentCategory) {
            // Unlike most builders, this one lowercases the enum name, so a member ABC loads
            // "icon_environment_abc".
            return CreateSprite("ui", "icon_environment_" + environmentCategory.ToString().ToLower());
        }

        public Sprite CreateEquipmentTypeIcon(EquipmentTypeEnum equipmentTypeEnum) {
            return CreateSprite("ui", "icon_equipment_" + equipmentTypeEnum.ToString().ToLower());
        }

        public Sprite CreateEquipmentStatIcon(EquipmentStatEnum statEnum) {
            return CreateSprite("ui", "EquipmentStat_" + statEnum);
        }

        public Sprite CreateGachaBoxIcon(int id) {
            // The sprite name comes from the gacha service rather than from a prefix rule. Only
            // the bundle, "ui", is fixed here.
            return CreateSprite("ui", gachaBoxService.GetGachaBoxIconId(id));
        }


        public Sprite CreateFishSizeCategoryIcon(FishSizeCategoryEnum categoryEnum) {
            return CreateSprite("ui", "FishSize_" + categoryEnum);
        }

        /// <summary>
        /// Fish and equipment previews are keyed by the item's rarity name. HC uses the fixed name
        /// "Currency_HC", the same form CreateCurrencyIcon builds from a currency name.
        /// </summary>
        public Sprite CreateLevelItemPreviewIcon(ILevelItem levelItem) {
            Sprite result;
            switch (levelItem.Type) {
            case LevelItemType.Item_Fish:
                result = CreateSprite("ui", "HUD_Fish_" + levelItem.Rarity);
                break;
            case LevelItemType.Item_Equipment:
                result = CreateSprite("ui", "Tile_Item_Equipment_" + levelItem.Rarity);
                break;
            case LevelItemType.Item_HC:
                result = CreateSprite("ui", "Currency_HC");
                break;
            default:
                result = CreateUnknownSprite();
                break;
            }
            return result;
        }
        
        public void SetSpotQuestIcon(QuestVO questVO, Image questIcon, Image questIconBadge) {
            // The Image components may still hold state from an earlier quest, so the badge is
            // hidden and the tint reset first. Only FISH_COUNT_SIZE shows the badge again, and
            // only FISH_COUNT_ID changes the tint.
            questIconBadge.gameObject.SetActive(false);
            questIcon.color = Color.white;


            // Built from the enum name: a quest type X gives "QuestType_X". The rarity case
            // appends "_" and the condition rarity's name.
            string questTypePrefix = "QuestType_" + questVO.Definiton.QuestType;

            switch (questVO.Definiton.QuestType) {
                case QuestTypeEnum.FISH_COUNT_ID:
                    questIcon.sprite = CreateItemIcon(ItemTypeEnum.FISH, questVO.Definiton.ConditionId);
                    // Unlocked fish keep their own colors, while a locked fish is tinted black.
                    // The result of GetFish is dereferenced directly, so it must return a fish for
                    // the condition id.
                    questIcon.color = fishService.GetFish(questVO.Definiton.ConditionId).CollectionCard.IsUnlocked ? Color.white : Color.black;
                    break;
                case QuestTypeEnum.FISH_COUNT_RARITY:
                    questIcon.sprite = CreateSprite("ui", questTypePrefix + "_" + questVO.Definiton.ConditionRarity);
                    break;
                case QuestTypeEnum.FISH_COUNT_SIZE:
                    questIcon.sprite = CreateSprite("ui", questTypePrefix);
                    // The size badge uses the same "FishSize_" naming as
                    // CreateFishSizeCategoryIcon.
                    questIconBadge.sprite = CreateSprite("ui", "FishSize_" + questVO.Definiton.ConditionSize);
                    questIconBadge.gameObject.SetActive(true);
                    break;
                default:
                    questIcon.sprite = CreateSprite("ui", questTypePrefix);
                    break;
            }
        }        
        /// <summary>
        /// Timed quests get one sprite per type and never show a badge. The badge and tint are
        /// still reset, because the Images may have been used before.
        /// </summary>
        public void SetTimedQuestIcon(TimedQuestItemVO timedQuestItemVO, Image questIcon, Image questIconBadge) {
            questIconBadge.gameObject.SetActive(false);
            questIcon.color = Color.white;


            string questTypePrefix = "TimedQuestType_" + timedQuestItemVO.TimedQuestType;

            questIcon.sprite = CreateSprite("ui", questTypePrefix);
                    
        }

        public Sprite CreateRarityStars(RarityEnum rarityEnum) {
            return CreateSprite("ui", "RarityStar_" + rarityEnum);
        }
        
        public Sprite CreateRarityStarsRound(RarityEnum rarityEnum) {
            return CreateSprite("ui", "RarityStar_Round_" + rarityEnum);
        }

        public Sprite CreateRarityContainer(RarityEnum rarityEnum) {
            return CreateSprite("ui", "Container_Rarity_" + rarityEnum);
        }
        
        public Sprite CreateShipIcon(int shipId) {
            return CreateSprite("ui", "icon_ship");
        }

        public Sprite CreateGenericIcon(string iconName) {
            return CreateSprite("ui", iconName);
        }

        public Sprite CreateItemTypeGenericIcon(RarityEnum rarityEnum) {
            return CreateSprite("ui", "ItemTypeGeneric_" + rarityEnum);
        }

        public Sprite CreateItemTypeEquipmentIcon(RarityEnum rarityEnum) {
            return CreateSprite("ui", "ItemTypeEquipment_" + rarityEnum);
        }

        public Sprite CreateItemTypeBaitIcon(RarityEnum rarityEnum) {
            return CreateSprite("ui", "ItemTypeBait_" + rarityEnum);
        }

        public Sprite CreatePolaroidBackground(EnvironmentCategoryEnum environmentCategoryEnum) {
            // Goes through CreateGenericIcon, so the background comes from the "ui" bundle. A
            // member ABC gives "PolaroidBackground_ABC".
            return CreateGenericIcon("PolaroidBackground_" + environmentCategoryEnum);
        }
    }
}
