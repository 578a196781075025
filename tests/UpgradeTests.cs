/*
 * Tests fish research, equipment upgrades and bait choice by firing the same signals the game UI
 * fires, then checking levels, card counts, SC, saved data, stats and popups. Each test reaches
 * the services through Get from GameTest. It grants cards with GrantFromBox, fires one upgrade or
 * cast signal, and then asserts on the view objects and the active save game.
 */
using System.Collections.Generic;
using Briletec.Persistence;
using UnityEngine;
using Xunit;

namespace Briletec.Tests
{
    /// <summary>
    /// Fish research, equipment upgrades, baits and paying prices, driven through the signals the
    /// info popups, the bait picker and the start button fire.
    /// </summary>
    public class UpgradeTests : GameTest
    {
        /// <summary>
        /// Item ids the tests look up through the fish and equipment services.
        /// </summary>
        private const int Fish = 1098;
        private const int Rod = 3000;
        private const int Bait = 3301;

        [Fact]
        public void FishResearchSpendsCardsAndScRaisesTheLevelAndIsSaved()
        {
            FishVO fish = Get<FishService>().GetFish(Fish);
            // Three cards go in. The assertions below expect one to remain after going from level
            // 1 to 2, so this step costs two fish cards.
            GrantFromBox(ItemTypeEnum.FISH, Fish, 3);
            Get<CurrencyService>().AddCurrency(CurrencyType.SC, 100);
            // Read before the upgrade, so the SC check compares against the cost of this exact
            // step.
            int price = fish.CollectionCard.ScCostForNextLevel;
            var updated = new List<FishVO>();
            // Collects every fish the update signal reports, to prove the upgrade announced the
            // change.
            Get<FishUpdatedSignal>().Listen(updated.Add);

            Get<UpgradeFishCardSignal>().Fire(fish.CollectionCard);

            Assert.Equal(2, fish.CollectionCard.Level.CurrentLevel);
            Assert.Equal(1, fish.CollectionCard.CollectedCards);
            Assert.Equal(100 - price, Sc());
            Assert.Contains(fish, updated);
            // The save model must hold the new level and card count too, not only the live view
            // object.
            FishPO saved = Get<SaveGameModel>().ActiveSaveGame.FishServicePO.FishCollection.Find(f => f.Id == Fish);
            Assert.Equal(2, saved.Lvl);
            Assert.Equal(1, saved.Cards);
            Assert.Equal(100 - price, Get<SaveGameModel>().ActiveSaveGame.CurrencyServicePO.Currency[(int)CurrencyType.SC].Amount);
            // Any exception caught by the engine loop during signal handling would end up here.
            Assert.Empty(EngineLoop.Exceptions);
        }

        [Fact]
        public void EquipmentUpgradePaysSpendsCardsAndRaisesTheSetStats()
        {
            EquipmentService equipmentService = Get<EquipmentService>();
            EquipmentVO rod = equipmentService.GetEquipment(Rod);
            EquipmentSetVO set = equipmentService.GetEquipmentSetForEnvironment(rod.Definition.EnvironmentCategory);
            // Set attack is captured before the upgrade so the check at the end can compare old
            // and new values.
            float setAttack = set.GetEquipmentSetStats().Attack;
            // Two cards go in and none should remain, so this upgrade takes both.
            GrantFromBox(ItemTypeEnum.EQUIPMENT, Rod, 2);
            Get<CurrencyService>().AddCurrency(CurrencyType.SC, 100);
            int price = rod.CollectionCard.ScCostForNextLevel;
            var updated = new List<EquipmentVO>();
            Get<EquipmentUpdatedSignal>().Listen(updated.Add);

            Get<UpgradeEquipmentCardSignal>().Fire(rod.CollectionCard);

            Assert.Equal(2, rod.CollectionCard.Level.CurrentLevel);
            Assert.Equal(0, rod.CollectionCard.CollectedCards);
            Assert.Equal(100 - price, Sc());
            Assert.Contains(rod, updated);
            // Gain is the rod's own attack difference between levels 1 and 2. The set total must
            // rise by exactly that amount, compared to three decimal places.
            float gain = rod.GetEquipmentStatValue(EquipmentStatEnum.Attack, 2) - rod.GetEquipmentStatValue(EquipmentStatEnum.Attack, 1);
            Assert.True(gain > 0);
            Assert.Equal(setAttack + gain, set.GetEquipmentSetStats().Attack, 3);
        }

        [Fact]
        public void TheChosenBaitIsTheOneACastUsesAndTheDefaultBaitWhenNoneIsLeft()
        {
            EquipmentService equipmentService = Get<EquipmentService>();
            GrantFromBox(ItemTypeEnum.EQUIPMENT, Bait, 1);
            EquipmentVO bait = equipmentService.GetEquipment(Bait);
            // Entering spot 100 sets ActiveSpotVO, whose environment picks the equipment set used
            // below.
            Get<GoToSpotSignal>().Fire(Get<SpotService>().GetSpot(100));
            EquipmentSetVO set = equipmentService.GetEquipmentSetForEnvironment(Get<GameplayModel>().ActiveSpotVO.Definition.EnvironmentCategory);
            Assert.Contains(bait, equipmentService.GetUsableEquipmentList(EquipmentTypeEnum.BAIT, set.EnvironmentCategory));

            OpenBaitPickerAndChoose(set, bait);
            // The one granted bait is consumed by the cast, so its amount drops from 1 to 0.
            Get<StartCastMiniGameSignal>().Fire();
            Assert.Equal(0, bait.Amount);

            // With the bait used up and nothing chosen, CheckConsumables must put the default bait
            // into the set's slot.
            OpenBaitPickerAndChoose(set, null);
            Assert.Equal(BalancingValues.DEFAULT_BAIT, set.GetConsumableVO(EquipmentTypeEnum.BAIT).ItemId);
            int energy = Get<CurrencyService>().GetCurrency(CurrencyType.ENERGY).Amount;
            // Casting with the default bait must leave the spent bait at 0 and still cost one
            // energy.
            Get<StartCastMiniGameSignal>().Fire();
            Assert.Equal(0, bait.Amount);
            Assert.Equal(energy - 1, Get<CurrencyService>().GetCurrency(CurrencyType.ENERGY).Amount);
            Assert.Empty(EngineLoop.Exceptions);
        }

        [Fact]
        public void AnUnpaidResearchOpensTheOutOfCurrencyPopupAndChangesNothing()
        {
            FishVO fish = Get<FishService>().GetFish(Fish);
            GrantFromBox(ItemTypeEnum.FISH, Fish, 3);
            // SC is set one short of the price, so the research cannot be paid.
            Get<CurrencyService>().SetCurrency(CurrencyType.SC, fish.CollectionCard.ScCostForNextLevel - 1);
            var popups = new List<OpenPopupSignal.Parameter>();
            Get<OpenPopupSignal>().Listen(popups.Add);

            Get<UpgradeFishCardSignal>().Fire(fish.CollectionCard);

            // Exactly one popup must open, and it must name SC as the missing currency.
            OpenPopupSignal.Parameter popup = Assert.Single(popups);
            Assert.Equal(PopupNameEnum.OutOfCurrencyPopup, popup.PopupNameEnum);
            Assert.Equal(CurrencyType.SC, ((OutOfCurrencyPopupProperties)popup.PopupProperties).MissingCurrencyType);
            // Level, cards and SC all stay as they were before the failed attempt.
            Assert.Equal(1, fish.CollectionCard.Level.CurrentLevel);
            Assert.Equal(3, fish.CollectionCard.CollectedCards);
            Assert.Equal(fish.CollectionCard.ScCostForNextLevel - 1, Sc());
        }

        [Fact]
        public void AnUncaughtFishIsNotListedToResearchAndCannotBeResearched()
        {
            FishVO fish = Get<FishService>().GetFish(Fish);
            // No fish has been caught yet, so the research notification list starts empty.
            Assert.Empty(Get<InGameNotificationService>().FishToUpgrade);

            Get<UpgradeFishCardSignal>().Fire(fish.CollectionCard);

            Assert.False(fish.CollectionCard.IsUnlocked);
        }

        private static void GrantFromBox(ItemTypeEnum itemType, int itemId, int amount)
        {
            Get<ProductService>().GrantProductItem(new ProductItem(itemType, itemId, amount), false);
        }

        /// <summary>
        /// What ConsumableSelectionWidget does when the spot's bottom panel opens (CheckConsumables)
        /// and when a bait row is clicked (the set's bait becomes that row's item).
        /// </summary>
        private static void OpenBaitPickerAndChoose(EquipmentSetVO set, EquipmentVO chosen)
        {
            // Runs CheckConsumables before applying the choice, the same order as the widget.
            Get<EquipmentService>().CheckConsumables(set);
            if (chosen != null)
            {
                // Writes the chosen bait straight into the set's bait slot, as a row click does.
                set.Consumables[EquipmentTypeEnum.BAIT] = chosen;
            }
        }

        private static int Sc()
        {
            return Get<CurrencyService>().GetCurrency(CurrencyType.SC).Amount;
        }
    }
}
