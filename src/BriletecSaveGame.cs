/*
 * Serializable container for one player's save: account fields plus one slot per persisted service
 * object. Slots are reached three ways that must stay in step: by type name through the switch in
 * GetPersistentObject, by runtime type through the is-chain in SetPersistentObject, and through
 * the name list used for full uploads. Each of the fifteen slots appears once in each of the
 * three. The keys are the slot types' own class names, so lookups by typeof(T).Name land on the
 * matching field.
 */
using System;
using System.Collections.Generic;
using Briletec.Persistence;

namespace Briletec
{
    /// <summary>
    /// Serializable with public fields so the JSON serializer in SaveFileService can write and read
    /// it field by field.
    /// </summary>
    [Serializable]
    public class BriletecSaveGame
    {
        public string PlayFabTitleId;
        public string PlayFabId;
        public string DisplayName;
        /// <summary>
        /// Copied from PlayFabService's version events by SavegameDataObserver and kept with the
        /// save.
        /// </summary>
        public uint UserDataVersion;
        
        public CurrencyServicePO CurrencyServicePO;
        public FishServicePO FishServicePO;
        public ShipServicePO ShipServicePO;
        public ActivityChestServicePO ActivityChestServicePO;
        public QuestServicePO QuestServicePO;
        public TimerServicePO TimerServicePO;
        public EquipmentServicePO EquipmentServicePO;
        public TimedQuestServicePO TimedQuestServicePO;
        public SpotServicePO SpotServicePO;
        public PlayerServicePO PlayerServicePO;
        public LessonServicePO LessonServicePO;
        public BoosterServicePO BoosterServicePO;
        public AchievementServicePO AchievementServicePO;
        public SpecialEventsServicePO SpecialEventsServicePO;
        public ShopServicePO ShopServicePO;
        
        //----PERSISTENTOBJECTNAMES-----

        public BriletecSaveGame(string playFabTitleId)
        {
            // Only the title id is set here; every slot stays null until SetPersistentObject fills
            // it or the serializer loads it.
            PlayFabTitleId = playFabTitleId;
        }

        public T GetPersistentObject<T>() where T : class
        {
            // The CLR class name is the key: T = QuestServicePO gives "QuestServicePO" and so the
            // QuestServicePO field. The as-cast yields null when the slot is empty or holds
            // another type.
            string name = typeof(T).Name;
            return GetPersistentObject(name) as T;
        }

        public PersistentObject GetPersistentObject(string name)
        {
            // Names that match no slot fall to the default and return null, and
            // PlayFabSaveGameSaver drops queue entries that come back null here.
            switch (name)
            {
                case "CurrencyServicePO":
                    return CurrencyServicePO;
                case "FishServicePO":
                    return FishServicePO;
                case "ShipServicePO":
                    return ShipServicePO;
                case "ActivityChestServicePO":
                    return ActivityChestServicePO;
                case "QuestServicePO":
                    return QuestServicePO;
                case "TimerServicePO":
                    return TimerServicePO;
                case "EquipmentServicePO":
                    return EquipmentServicePO;
                case "TimedQuestServicePO":
                    return TimedQuestServicePO;
                case "SpotServicePO":
                    return SpotServicePO;
                case "PlayerServicePO":
                    return PlayerServicePO;
                case "LessonServicePO":
                    return LessonServicePO;
                case "BoosterServicePO":
                    return BoosterServicePO;
                case "AchievementServicePO":
                    return AchievementServicePO;
                case "SpecialEventsServicePO":
                    return SpecialEventsServicePO;
                case "ShopServicePO":
                    return ShopServicePO;
                default:
                    return null;
            }
        }

        public List<string> GetAllPersistentObjectNames()
        {
            // A new list is built on every call, so PlayFabSaveGameSaver.SaveAll can adopt it as
            // its dirty list and clear it. The order sets the upload order: with every slot
            // filled, the first batch of ten ends at TimedQuestServicePO and the second batch
            // holds the last five.
            List<string> persistentObjectNames = new List<string>(
                      new []
                      {
                          "PlayerServicePO",
                          "CurrencyServicePO",
                          "FishServicePO",
                          "SpotServicePO",
                          "ShipServicePO",
                          "QuestServicePO",
                          "TimerServicePO",
                          "EquipmentServicePO",
                          "LessonServicePO",
                          "TimedQuestServicePO",
                          "SpecialEventsServicePO",
                          "BoosterServicePO",
                          "ActivityChestServicePO",
                          "AchievementServicePO",
                          "ShopServicePO"
                      });
            return persistentObjectNames;
        }

        //-----------SETTERS------------
        public void SetPersistentObject(PersistentObject po)
        {
            // Dispatches on the runtime type to the matching field and replaces the previous
            // object; null or a type not listed here changes nothing.
            if (po is CurrencyServicePO)
            {
                CurrencyServicePO = (CurrencyServicePO)po;
            }
            else if (po is FishServicePO)
            {
                FishServicePO = (FishServicePO)po;
            }
            else if (po is ShipServicePO)
            {
                ShipServicePO = (ShipServicePO)po;
            }
            else if (po is ActivityChestServicePO)
            {
                ActivityChestServicePO = (ActivityChestServicePO)po;
            }
            else if (po is QuestServicePO)
            {
                QuestServicePO = (QuestServicePO)po;
            }
            else if (po is TimerServicePO)
            {
                TimerServicePO = (TimerServicePO)po;
            }
            else if (po is EquipmentServicePO)
            {
                EquipmentServicePO = (EquipmentServicePO)po;
            }
            else if (po is TimedQuestServicePO)
            {
                TimedQuestServicePO = (TimedQuestServicePO)po;
            }
            else if (po is SpotServicePO)
            {
                SpotServicePO = (SpotServicePO)po;
            }
            else if (po is PlayerServicePO)
            {
                PlayerServicePO = (PlayerServicePO)po;
            }
            else if (po is LessonServicePO)
            {
                LessonServicePO = (LessonServicePO)po;
            }
            else if (po is BoosterServicePO)
            {
                BoosterServicePO = (BoosterServicePO)po;
            }
            else if (po is AchievementServicePO)
            {
                AchievementServicePO = (AchievementServicePO)po;
            }
            else if (po is SpecialEventsServicePO)
            {
                SpecialEventsServicePO = (SpecialEventsServicePO)po;
            }
            else if (po is ShopServicePO)
            {
                ShopServicePO = (ShopServicePO)po;
            }
        }
    }
}
