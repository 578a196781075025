/*
 * Fires purchase and shop signals at the running game and checks what it pays out. The constructor
 * fills two recorders: granted products from ProductGrantedSignal, and requested popups from
 * OpenPopupSignal. Buy fires BuyProductSignal and runs one frame, so store answers that arrive
 * later need extra Frames calls. Opened boxes are read back by definition id from the
 * OpenBoxPopupProperties among the recorded popups. Timers and the energy refill are moved on as
 * the class summary describes, never by waiting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Briletec.Start;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Briletec.Tests
{
    /// <summary>
    /// Buying, boxes, limited offers, energy.
    /// The game reads the device clock (DateTime.Now / UtcNow), which a test cannot move. Energy is
    /// given time by moving its refill clock's start back (every reading the refill makes is "now
    /// minus that start", so this is the same as the device clock moving on); a timer is let run
    /// out with TimerService.FinishTimer, the game's "as if its time had run out".
    /// </summary>
    public class ShopTests : GameTest
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test starts with empty lists.
        /// </summary>
        private readonly List<ProductGrantedSignal.Parameter> granted = new List<ProductGrantedSignal.Parameter>();
        private readonly List<OpenPopupSignal.Parameter> popups = new List<OpenPopupSignal.Parameter>();

        public ShopTests()
        {
            Get<ProductGrantedSignal>().Listen(granted.Add);
            Get<OpenPopupSignal>().Listen(popups.Add);
            Frames(); // the store answers its initialisation on a later frame
        }

        [Fact]
        public void BuyingForHardCurrencyPaysThePriceAndPaysTheProductOut()
        {
            // The cast spends one energy, so the energy refill bought below has something to fill.
            CastInSpot100();
            Get<CurrencyService>().AddCurrency(CurrencyType.HC, 1000);

            Buy(ProductIds.LOCAL_PACKAGE_BOOSTER_SONAR + ".2");        // 19 HC: 3 sonar
            Buy(ProductIds.LOCAL_PACKAGE_ENERGY_REFILL);               // 90 HC: energy refilled
            Buy(ProductIds.LOCAL_PACKAGE_TACKLE_BOX_EQUIPMENT_SMALL);  // 210 HC: box 9000
            Buy(ProductIds.LOCAL_PACKACGE_HC_RETRY_CATCH);             // 19 HC: the catch retry

            // 1000 − 19 − 90 − 210 − 19 = 662 HC remain. The granted list holds the four products
            // in purchase order, counting only successful grants.
            Assert.Equal(1000 - 19 - 90 - 210 - 19, Amount(CurrencyType.HC));
            Assert.Equal(3, Get<BoosterService>().GetBoosterCount(BoosterType.SONAR));
            Assert.Equal(BalancingValues.MAX_ENERGY, Amount(CurrencyType.ENERGY));
            Assert.Equal(new[] { 9000 }, OpenedBoxes());
            Assert.Equal(new[] { ProductIds.LOCAL_PACKAGE_BOOSTER_SONAR + ".2", ProductIds.LOCAL_PACKAGE_ENERGY_REFILL,
                ProductIds.LOCAL_PACKAGE_TACKLE_BOX_EQUIPMENT_SMALL, ProductIds.LOCAL_PACKACGE_HC_RETRY_CATCH },
                granted.Where(g => g.Success).Select(g => g.ProductDefinition.ProductId));
            Assert.Empty(EngineLoop.Exceptions);
        }

        [Fact]
        public void APriceThePlayerCannotPayOpensOutOfCurrencyAndChangesNothing()
        {
            // A fresh game has 0 HC, so the 210 HC box opens only the out-of-currency popup naming
            // HC, and nothing is paid or granted.
            Buy(ProductIds.LOCAL_PACKAGE_TACKLE_BOX_EQUIPMENT_SMALL);

            var popup = popups.Single();
            Assert.Equal(PopupNameEnum.OutOfCurrencyPopup, popup.PopupNameEnum);
            Assert.Equal(CurrencyType.HC, ((OutOfCurrencyPopupProperties) popup.PopupProperties).MissingCurrencyType);
            Assert.Equal(0, Amount(CurrencyType.HC));
            Assert.Empty(granted);
        }

        [Fact]
        public void TheFreeTimedBoxOpensOnceAndIsFreeAgainWhenItsTimerRunsOut()
        {
            var timers = Get<TimerService>();
            int shopUpdates = 0;
            Get<TimedShopOffersUpdatedSignal>().Listen(() => shopUpdates++);

            // The second buy, made while the box timer runs, opens no second box. The timer starts
            // at one day, and 86000 to 86400 seconds left allows for time already passed.
            Buy(ProductIds.LOCAL_PACKAGE_TIMER_BOX_BIG);
            Buy(ProductIds.LOCAL_PACKAGE_TIMER_BOX_BIG);

            Assert.Equal(new[] { 9007 }, OpenedBoxes());
            Assert.InRange(timers.GetTimer(ProductIds.LOCAL_PACKAGE_TIMER_BOX_BIG).GetTimeLeft().TotalSeconds, 86000, 86400);
            Assert.False(Get<ProductService>().IsProductAvailable(ProductIds.LOCAL_PACKAGE_TIMER_BOX_BIG));

            // By the time the timer is finished, the shop offers have been reported updated twice,
            // and the box is available again.
            timers.FinishTimer(ProductIds.LOCAL_PACKAGE_TIMER_BOX_BIG);
            Assert.Equal(2, shopUpdates);
            Assert.True(Get<ProductService>().IsProductAvailable(ProductIds.LOCAL_PACKAGE_TIMER_BOX_BIG));
        }

        [Fact]
        public void WithoutAVideoTheVideoPackageTellsThePlayerAndGrantsNothing()
        {
            var told = new List<string>();
            Get<ShowOverlayTextSignal>().Listen(p => told.Add(p.Text));
            // The tile is built by hand. Its text and image fields are assigned before
            // SetProperties receives the video HC product's definition.
            var tile = new GameObject("ShopPackageHcVideo").AddComponent<ShopPackageVideoView>();
            Game.SceneContainer.Inject(tile);
            tile.PackageNameText = tile.gameObject.AddComponent<TextMeshProUGUI>();
            tile.AmountText = tile.gameObject.AddComponent<TextMeshProUGUI>();
            tile.ContentImage = tile.gameObject.AddComponent<Image>();
            tile.SetProperties(Product(ProductIds.LOCAL_PACKACGE_VIDEO_HC));

            // A click with no video ready shows the no-video overlay text once, by its
            // localisation id, and grants nothing.
            tile.OnPointerClick(null);
            Frames();

            Assert.Equal(new[] { L10N.GetTextId("OverlayText_NoVideoAvailable") }, told);
            Assert.Equal(0, Amount(CurrencyType.HC));
            Assert.Empty(granted);
        }

        [Fact]
        public void ARealMoneyPurchaseTheStoreDeclinesGrantsNothing()
        {
            var log = new List<string>();
            Application.logMessageReceived += (message, stackTrace, type) => log.Add(message);

            // With the billing switches off, the store declines the purchase. This shows only as a
            // log line a few frames later; no currency, grant or popup follows.
            Buy(ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_1);
            Frames(3);

            Assert.Contains("Purchase of " + ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_1 + " failed: PaymentDeclined", log);
            Assert.Equal(0, Amount(CurrencyType.HC));
            Assert.Empty(granted);
            Assert.Empty(popups);
        }

        [Fact]
        public void AnOpenedBoxRollsItsCardsByItsDefinitionIntoTheFishAndEquipmentCollections()
        {
            // Opening box 9007 directly puts its rolled contents into the recorded popup's
            // properties.
            Get<OpenGachaBoxSignal>().Fire(new OpenGachaBoxSignal.Parameter(9007));
            var box = popups.Select(p => p.PopupProperties).OfType<OpenBoxPopupProperties>().Single().GachaBoxVO;

            // Box 9007: 100-200 SC, 2-4 fish and 1-2 equipment cards (common or rare, of an unlocked
            // environment: only the tropical one at the start), a booster half of the time.
            var sc = box.CardList.Single(c => c.ItemType == ItemTypeEnum.CURRENCY);
            // Each kind is expected exactly once; Single throws if the box rolls two fish or two
            // equipment entries.
            var fish = Get<FishService>().GetFish(box.CardList.Single(c => c.ItemType == ItemTypeEnum.FISH).ItemId);
            var fishCards = box.CardList.Single(c => c.ItemType == ItemTypeEnum.FISH).Amount;
            var equipment = Get<EquipmentService>().GetEquipment(box.CardList.Single(c => c.ItemType == ItemTypeEnum.EQUIPMENT).ItemId);
            var equipmentCards = box.CardList.Single(c => c.ItemType == ItemTypeEnum.EQUIPMENT).Amount;
            Assert.InRange(sc.Amount, 100, 200);
            Assert.InRange(fishCards, 2, 4);
            Assert.InRange(equipmentCards, 1, 2);
            Assert.Equal(EnvironmentCategoryEnum.TROPICAL, fish.Definition.EnvironmentCategory);
            Assert.Equal(EnvironmentCategoryEnum.TROPICAL, equipment.Definition.EnvironmentCategory);
            Assert.True(fish.Rarity <= RarityEnum.RARE && equipment.Rarity <= RarityEnum.RARE);
            // Taking the counts before granting lets the test hold whatever the collections
            // already contained.
            int fishBefore = fish.CollectionCard.CollectedCards, equipmentBefore = equipment.CollectionCard.CollectedCards;

            // The open box popup grants each card as the player taps it open.
            box.CardList.ForEach(Get<GachaBoxService>().GrantGachaBoxItem);

            // SC starts at 0 here, so the balance equals the rolled currency card.
            Assert.Equal(sc.Amount, Amount(CurrencyType.SC));
            Assert.Equal(fishBefore + fishCards, fish.CollectionCard.CollectedCards);
            Assert.Equal(equipmentBefore + equipmentCards, equipment.CollectionCard.CollectedCards);
            Assert.Empty(EngineLoop.Exceptions);
        }

        [Fact]
        public void TheLimitedOffersRotateWhenBoughtAndWhenTheirTimersRunOut()
        {
            var shop = Get<ShopService>();
            var timers = Get<TimerService>();
            int shopUpdates = 0;
            Get<TimedShopOffersUpdatedSignal>().Listen(() => shopUpdates++);
            // At the start the starter package is the only running offer, and it has its own
            // timer.
            Assert.Equal(ShopOfferId.StarterPackage, shop.RunningShopOffers.Single().OfferId);
            Assert.True(timers.HasTimer("ShopOfferTimer_StarterPackage"));

            // The store answers paid and the receipt validates, for this purchase only.
            StandInBilling.AnswerPaid = StandInBilling.ValidateReceipts = true;
            // The finally block restores both switches even if the purchase throws, so later tests
            // see the store declining again.
            try
            {
                Buy(ProductIds.REAL_MONEY_PACKAGE_LIMITEDOFFER_1);
                Frames(2);
            }
            finally
            {
                StandInBilling.AnswerPaid = StandInBilling.ValidateReceipts = false;
            }
            // Buying the offer opens its box 9008 and replaces the starter package with another
            // offer that has its own timer.
            var second = shop.RunningShopOffers.Single();
            Assert.Equal(new[] { 9008 }, OpenedBoxes());
            Assert.NotEqual(ShopOfferId.StarterPackage, second.OfferId);
            Assert.True(timers.HasTimer(second.GetTimerId()));

            // Running that timer out rotates in a third offer, different from both earlier ones.
            // Its fresh timer has nearly its full runtime left, with 60 seconds allowed for
            // elapsed time.
            timers.FinishTimer(second.GetTimerId());
            var third = shop.RunningShopOffers.Single();
            Assert.NotEqual(ShopOfferId.StarterPackage, third.OfferId);
            Assert.NotEqual(second.OfferId, third.OfferId);
            Assert.InRange(timers.GetTimer(third.GetTimerId()).GetTimeLeft().TotalSeconds, third.RuntimeInSeconds - 60, third.RuntimeInSeconds);
            Assert.Equal(4, shopUpdates); // each offer's stop and start
            Assert.Empty(EngineLoop.Exceptions);
        }

        [Fact]
        public void ACastSpendsEnergyWhichRefillsOverTimeUpToTheMaximum()
        {
            // Each cast in spot 100 spends one energy, three in all.
            var energy = Get<CurrencyService>().GetCurrency(CurrencyType.ENERGY);
            CastInSpot100();
            CastInSpot100();
            CastInSpot100();
            Assert.Equal(BalancingValues.MAX_ENERGY - 3, energy.Amount);

            // 2.5 refill periods give back two points, going from MAX−3 to MAX−1. The remaining
            // half period shows as the time until the next point.
            LetRefillTimePass(energy, 2.5 * BalancingValues.ENERGY_REFILL_RATE);
            Assert.Equal(BalancingValues.MAX_ENERGY - 1, energy.Amount);
            Assert.InRange(energy.GetTimeSpanUntilNextRefill().TotalSeconds, 0.5 * BalancingValues.ENERGY_REFILL_RATE - 60, 0.5 * BalancingValues.ENERGY_REFILL_RATE);

            // Five more periods exceed what is missing, so energy stops at the maximum and the
            // refill timestamp is cleared to 0.
            LetRefillTimePass(energy, 5 * BalancingValues.ENERGY_REFILL_RATE);
            Assert.Equal(BalancingValues.MAX_ENERGY, energy.Amount);
            Assert.Equal(0, energy.TimestampLastRefill);
            Assert.Empty(EngineLoop.Exceptions);
        }

        private static ProductDefinition Product(string productId)
        {
            return Get<ProductService>().GetProductDefinitionById(productId);
        }

        /// <summary>
        /// Fires the buy and runs a frame so its handlers act.
        /// </summary>
        private static void Buy(string productId)
        {
            Get<BuyProductSignal>().Fire(Product(productId));
            Frames();
        }

        private static int Amount(CurrencyType currencyType)
        {
            return Get<CurrencyService>().GetCurrency(currencyType).Amount;
        }

        /// <summary>
        /// The result is evaluated lazily, so it reflects every popup recorded up to the moment it
        /// is enumerated.
        /// </summary>
        private IEnumerable<int> OpenedBoxes()
        {
            return popups.Select(p => p.PopupProperties).OfType<OpenBoxPopupProperties>().Select(p => p.GachaBoxVO.Definition.Id);
        }

        /// <summary>
        /// Goes to spot 100 and starts the cast minigame, which spends energy, then runs a frame.
        /// </summary>
        private static void CastInSpot100()
        {
            Get<GoToSpotSignal>().Fire(Get<SpotService>().GetSpot(100));
            Get<StartCastMiniGameSignal>().Fire();
            Frames();
        }

        /// <summary>
        /// Moves the refill clock's start (and the moment it is full) back by the given seconds,
        /// then runs a frame so CurrencyService's tick reads the clock.
        /// </summary>
        private static void LetRefillTimePass(CurrencyVO currency, double seconds)
        {
            // Timestamps are DateTime.ToBinary values, so each one is decoded, moved back and
            // encoded again, and both are moved together. A stored 0 decodes to DateTime.MinValue,
            // where a negative AddSeconds throws, so the refill clock must already be running.
            currency.TimestampLastRefill = DateTime.FromBinary(currency.TimestampLastRefill).AddSeconds(-seconds).ToBinary();
            currency.TimeStampWhenEnergyIsFull = DateTime.FromBinary(currency.TimeStampWhenEnergyIsFull).AddSeconds(-seconds).ToBinary();
            Frames(1);
        }
    }
}
