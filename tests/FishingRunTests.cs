/*
 * Plays fishing runs on spot 100 through the game's own views and signals, with the frame loop
 * from GameTest advancing game time between steps. The base constructor boots and loads the game
 * before this constructor's body runs, so the blank ui bundle prefabs get their components after
 * loading but before any spot is opened. Signal listeners then record the fish that enter catch
 * mode, the popups opened and the reasons levels end, and the tests assert against these lists.
 * The helpers build on each other: OpenSpot, then Cast, then Tap, CatchFish or
 * PlayUntilTheLevelEnds, each running frames or seconds so the game reacts before the next check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Object = UnityEngine.Object;

namespace Briletec.Tests
{
    /// <summary>
    /// A fishing run on spot 100 as the views drive it. The ui bundle's prefabs are blank under the
    /// stand-in, so each test first gives the prefabs the run needs the components they carry in
    /// the game (screen, grid, tiles, items, popups); the game's own code then instantiates and
    /// joins them. The catch fight itself is left out: it ends the way the catch popups end it.
    /// </summary>
    public class FishingRunTests : GameTest
    {
        /// <summary>
        /// Resolved once, after boot; the tests compare it by reference with the model's active
        /// spot.
        /// </summary>
        private readonly SpotVO spot;
        /// <summary>
        /// Only appended to, by the listeners below, so a test that clears nothing sees everything
        /// from its own run in order.
        /// </summary>
        private readonly List<FishLevelItem> fishInCatchMode = new List<FishLevelItem>();
        private readonly List<PopupNameEnum> openedPopups = new List<PopupNameEnum>();
        /// <summary>
        /// Only the buy-more-moves loop in the collection test clears this; PlayUntilTheLevelEnds
        /// counts from its length on entry instead.
        /// </summary>
        private readonly List<LevelEndReason> levelEnds = new List<LevelEndReason>();

        public FishingRunTests()
        {
            FillPrefabs();
            spot = Get<SpotService>().GetSpot(100);
            // The method group adds each fish passed to the signal, so Last() in CatchFish is the
            // fish the latest tap started.
            Get<StartCatchModeSignal>().Listen(fishInCatchMode.Add);
            Get<OpenPopupSignal>().Listen(p => openedPopups.Add(p.PopupNameEnum));
            // A popup may arrive through either signal; both routes land in the same list, so
            // openedPopups.Last() sees whichever fired most recently.
            Get<OpenScreenSignal>().Listen(p => { if (p.ScreenProperties is PopupScreenProperties) openedPopups.Add(((PopupScreenProperties)p.ScreenProperties).PopupNameEnum); });
            Get<EndLevelSignal>().Listen(p => levelEnds.Add(p.LevelEndReason));
        }

        // ----- the prefabs as the game's ui bundle carries them -----

        /// <summary>
        /// Gives a blank prefab of the ui bundle its components; every game object or component
        /// their fields point at becomes a child carrying it.
        /// </summary>
        private static GameObject Prefab(string name, params Type[] components)
        {
            // The asset comes from the "ui" bundle, so the game's later loads of the same name get
            // these added components.
            GameObject prefab = Get<AssetBundleService>().LoadAsset<GameObject>("ui", name);
            // Each type is added, then Wire at depth 0 turns its unset serialized fields into
            // children; the prefab is returned so callers can reach those children.
            foreach (Type type in components) Wire(prefab.AddComponent(type), 0);
            return prefab;
        }

        private static void FillPrefabs()
        {
            Prefab("GameplayScreen", typeof(GameplayScreenView));
            GridView grid = Prefab("GridPrefab", typeof(GridView)).GetComponent<GridView>();
            // GridCamera.CameraContainer is an empty child made by Wire; a Camera is added under
            // it.
            Child(grid.GridCamera.CameraContainer, "Camera", typeof(Camera));
            CatchModeView catchMode = Prefab("CatchModePrefab", typeof(CatchModeView)).GetComponent<CatchModeView>();
            // The catch mode camera also gets a Camera on a child of its own game object.
            Child(catchMode.CatchModeCamera.gameObject, "Camera", typeof(Camera));
            Prefab("TileCellView", typeof(TileCell));
            Prefab("Item_SC", typeof(ItemComponentSC), typeof(SpriteRenderer), typeof(BoxCollider));
            Prefab("Item_HC", typeof(ItemComponentHC), typeof(SpriteRenderer), typeof(BoxCollider));
            Prefab("Item_Fish", typeof(ItemComponentFish), typeof(BoxCollider), typeof(GridMover), typeof(GridBlocker));
            Prefab("Item_Rock", typeof(ItemComponent), typeof(SpriteRenderer), typeof(GridObstacle));
            Prefab("Item_Wood", typeof(ItemComponent), typeof(SpriteRenderer), typeof(GridObstacle), typeof(GridMover));
            Prefab("Item_Energy", typeof(ItemComponentEnergy), typeof(SpriteRenderer), typeof(BoxCollider));
            Prefab("Item_EnergyRefill", typeof(ItemComponentEnergy), typeof(SpriteRenderer), typeof(BoxCollider));
            Prefab("Item_Equipment", typeof(ItemComponentEquipment), typeof(SpriteRenderer), typeof(BoxCollider));
            Prefab("Item_TurnsMinus", typeof(ItemComponenTurnsMinus), typeof(SpriteRenderer));
            Prefab("Item_TurnsPlus", typeof(ItemComponenTurnsPlus), typeof(SpriteRenderer));
            Prefab("Item_Oil", typeof(ItemComponentOil), typeof(SpriteRenderer));
            Prefab("Item_OilSplash", typeof(ItemComponentOilSplash), typeof(SpriteRenderer), typeof(GridObstacle));
            // One attention layer prefab per suffix, each named "AttentionLayer" plus the suffix.
            foreach (string layer in new[] { "Stars", "Stars_Negative", "Smoke", "Ripple" }) Prefab("AttentionLayer" + layer, typeof(AttentionLayer));
            Prefab("FX_OpenTile", typeof(ParticleSystem));
            // One find-item effect prefab per RarityEnum value, named by the value's name.
            foreach (RarityEnum rarity in Enum.GetValues(typeof(RarityEnum))) Prefab("FX_FindItem_" + rarity, typeof(ParticleSystem));
            // Gives the collect effect an "Effect" child with an Animator, then puts the view on
            // that child and wires it.
            Wire(Child(Prefab("CollectItemEffect"), "Effect", typeof(Animator)).gameObject.AddComponent<ItemCollectEffectView>(), 0);
            Prefab("SpotStartMinigamePopup", typeof(SpotStartMinigamePopupView));
            Prefab("SpotStartItemPreviewElement", typeof(SpotStartItemPreviewElementView));
            Prefab("LevelEndPopup", typeof(LevelEndPopupView));
            Prefab("LevelSummaryPopup", typeof(LevelSummaryPopupView));
            Prefab("LevelSummaryItem", typeof(LevelSummaryItemView));
            Prefab("LevelUpPopup", typeof(LevelUpPopupView));
        }

        // ----- what the player does -----

        private static T View<T>() where T : Object
        {
            // Returns the first live object of the type, or null when none exists; the end popup
            // check in the bonus bait test relies on that null.
            return Object.FindObjectOfType<T>();
        }

        /// <summary>
        /// Looked up again on each use, so it finds the grid the game instantiated when the spot
        /// opened.
        /// </summary>
        private static GridView Grid { get { return View<GridView>(); } }

        private static int Currency(CurrencyType type)
        {
            return Get<CurrencyService>().GetCurrency(type).Amount;
        }

        /// <summary>
        /// A player past the first lesson (its end is called as its last panel would): from then
        /// on the level generator makes the boards.
        /// </summary>
        private static void FinishFirstLesson()
        {
            ((FirstSpotLesson)Get<LessonService>().ActiveLesson).EndLesson();
            // One frame so the end of the lesson takes effect before the test goes on.
            Frames(1);
        }

        /// <summary>
        /// The player taps spot 100 on the map; out of the tutorial the spot details popup opens
        /// and its go fishing button takes the player to the spot.
        /// </summary>
        private void OpenSpot()
        {
            Get<OpenSpotDetailPopupSignal>().Fire(spot);
            // Compared by reference; if the details popup did not make spot 100 active, the
            // go-to-spot signal is fired as its button would.
            if (Get<GameplayModel>().ActiveSpotVO != spot) Get<GoToSpotSignal>().Fire(spot);
            Frames(2);
        }

        /// <summary>
        /// The start button, then a press on the cast button once the power bar is at the top;
        /// the cast popup generates the level and starts it after the preview.
        /// </summary>
        private GeneratedLevel Cast()
        {
            // The listener is registered before the start fires, so a level started within the
            // same frames is not missed.
            GeneratedLevel started = null;
            // Kept in a variable so the same delegate can be passed to Unlisten, which removes it
            // from the list by equality.
            Action<GeneratedLevel> onStart = level => started = level;
            Get<StartLevelSignal>().Listen(onStart);
            Get<StartCastMiniGameSignal>().Fire();
            SpotStartMinigamePopupView popup = View<SpotStartMinigamePopupView>();
            // Waits at most 100 frames for the bar to reach the perfect cast value; if it never
            // does, the press still happens after the last frame.
            for (int i = 0; i < 100 && popup.PowerBar.value < BalancingValues.CAST_RESULT_PERFECT; i++) Frames(1);
            // A pointer-down whose raycast hit is the cast button stands for a press on that
            // button.
            popup.OnPointerDown(new PointerEventData { pointerCurrentRaycast = new RaycastResult { gameObject = popup.CastButton } });
            // Up to 100 frames for the preview to end and the level to start; the NotNull below
            // fails the test if it never does.
            for (int i = 0; i < 100 && started == null; i++) Frames(1);
            Get<StartLevelSignal>().Unlisten(onStart);
            Assert.NotNull(started);
            return started;
        }

        private static void Tap(BasicCell cell)
        {
            // One second of game time after each tap lets reveals, collection and turn changes
            // finish before anything is checked.
            cell.OnTouchTap();
            Seconds(1f);
        }

        /// <summary>
        /// Taps a revealed fish; the grid zooms in and starts catch mode. The fight (another
        /// job) is won, and the success popup's button settles the catch.
        /// </summary>
        private void CatchFish(ItemComponentFish fish)
        {
            Tap(fish);
            // Last() throws on an empty list, so a tap that started no catch mode fails here.
            FishLevelItem caught = fishInCatchMode.Last();
            // A successful fight result for that fish is fired, then the catch signal settles it
            // as the success popup's button would.
            Get<CatchModeResultSignal>().Fire(new CatchModeResultSignal.Parameter(CatchFightResult.Success, caught));
            Get<CatchFishSignal>().Fire(new CatchFishSignal.Parameter(caught, true, false));
            Seconds(1f);
        }

        /// <summary>
        /// Plays until the level ends: catches every revealed fish and taps clickable tiles, the
        /// empty ones first when onlyEmptyTiles is set.
        /// </summary>
        private void PlayUntilTheLevelEnds(bool onlyEmptyTiles)
        {
            // Counts the ends already seen, so an end from earlier in the test does not stop the
            // loop; at most 60 turns are played.
            int ends = levelEnds.Count;
            for (int turn = 0; turn < 60 && levelEnds.Count == ends; turn++)
            {
                // A revealed fish is always caught before any tile is tapped, and catching it uses
                // up the iteration.
                ItemComponentFish fish = Grid.Items.GetRevealedItems<ItemComponentFish>().FirstOrDefault();
                if (fish != null)
                {
                    CatchFish(fish);
                    continue;
                }
                List<TileCell> clickable = Grid.Tiles.TileMap.Elements.Where(t => t.IsClickable).ToList();
                // With onlyEmptyTiles false the predicate holds for every tile, so the first
                // clickable one is taken; otherwise the first empty one, falling back to the first
                // clickable. First() throws when nothing is clickable.
                Tap(clickable.FirstOrDefault(t => !onlyEmptyTiles || Grid.Items.GetItemOnPosition(t.Pos) == null) ?? clickable.First());
            }
            // Three seconds for the end of the level and its popups to settle.
            Seconds(3f);
        }

        // ----- tests -----

        [Fact]
        public void NewPlayersFirstRunOnTheLessonBoardGoesFromTheSpotToTheSummaryRewards()
        {
            LessonService lessons = Get<LessonService>();
            GameplayModel model = Get<GameplayModel>();
            // A fresh save starts on the first spot's introduction; one step on lets the spot open
            // in the lesson.
            Assert.Equal(LessonStep.FIRST_SPOT_INTRODUCTION, lessons.CurrentLessonStep);
            lessons.NextLessonStep();

            OpenSpot();
            Assert.Same(spot, model.ActiveSpotVO);
            // The whole board exists before the cast, with every tile covered and none clickable.
            Assert.Equal(BalancingValues.COLUMNS * BalancingValues.ROWS, Grid.Tiles.TileMap.Elements.Length);
            Assert.All(Grid.Tiles.TileMap.Elements, t => Assert.True(t.SkinCovered.activeSelf && !t.SkinClickable.activeSelf));

            int energy = Currency(CurrencyType.ENERGY);
            GeneratedLevel level = Cast();
            // Casting costs exactly one energy and counts one play of the spot.
            Assert.Equal(energy - 1, Currency(CurrencyType.ENERGY));
            Assert.Equal(1, spot.PlayCounter);
            // The lesson board is laid out from fake items, unlike the generated boards in the
            // other tests.
            Assert.NotNull(level.FakeItems);
            Assert.True(Grid.Tiles.GetTileOnPosition(level.StartPosition).IsOpened);
            Assert.Equal(LessonStep.FIRST_SPOT_TAP, lessons.CurrentLessonStep);

            // Tapping the highlighted tile spends one turn of TURNS_PER_LEVEL.
            Tap(Grid.Tiles.GetTileOnPosition(lessons.TilePosToHighlight));
            Assert.Equal(BalancingValues.TURNS_PER_LEVEL - 1, model.TurnsLeft.Value);
            PlayUntilTheLevelEnds(false);

            // Two fish from the fake items, each won and settled; the two coins were collected.
            Assert.Equal(new[] { LevelEndReason.OUT_OF_TURNS }, levelEnds);
            // Sequence equality: the fish entered catch mode in the order FishLevelItems lists
            // them.
            Assert.Equal(level.FishLevelItems, fishInCatchMode);
            Assert.All(level.FishLevelItems, f => Assert.True(f.WasCatchSuccessfull));
            // Expected soft currency and xp are summed from each fish's values for its size
            // category.
            int fishSc = level.FishLevelItems.Sum(f => f.FishVO.GetScValue(f.FishSizeCategory));
            int fishXp = level.FishLevelItems.Sum(f => f.FishVO.GetXpGain(f.FishSizeCategory));
            // The two collected coins add 5 and 3, so the balance is the fish total plus 8.
            Assert.Equal(fishSc + 5 + 3, Currency(CurrencyType.SC));
            Assert.Equal(fishXp, model.XpCounter);

            // Out of turns in the last free play step gives up the spot at once: the summary.
            LevelSummaryPopupView summary = View<LevelSummaryPopupView>();
            // The summary shows the xp counter of the run as text; the OK button then moves it
            // into the player's xp.
            Assert.Equal(fishXp.ToString(), summary.AmountXP.text);
            summary.OkButtonCenter.onClick.Invoke();
            Assert.Equal(fishXp, Get<PlayerService>().Xp);
            Assert.Equal(LessonStep.FIRST_SPOT_DONE, lessons.CurrentLessonStep);

            // The last lesson panel is closed: the lesson is over and saved with the run.
            lessons.NextLessonStep();
            // Pausing sends the application pause to the game, then Boot reloads from the same
            // save folder, so the values checked afterwards come from what was saved.
            EngineLoop.SendApplicationPause(true);
            Frames(1);
            Assert.Empty(EngineLoop.Exceptions);
            Boot();
            Assert.Equal(fishXp, Get<PlayerService>().Xp);
            Assert.Equal(fishSc + 8, Currency(CurrencyType.SC));
            // The completed lesson survives the reload.
            Assert.Contains(LessonType.FIRST_SPOT, Get<LessonService>().CompletedContextLessons);
        }

        /// <summary>
        /// Works on a generated board with one sonar and one dynamite, with the player's xp set to
        /// the level 2 threshold.
        /// </summary>
        [Fact]
        public void OnTheGeneratedBoardSonarTeasesTheHiddenItemsDynamiteOpensTheFishAndAPerfectRunGetsTheBonusBait()
        {
            FinishFirstLesson();
            Get<PlayerService>().SetXp(Get<PlayerService>().GetPlayerLevelDefinition(2).XpForLevel);
            BoosterService boosters = Get<BoosterService>();
            boosters.AddBooster(BoosterType.SONAR, 1);
            boosters.AddBooster(BoosterType.DYNAMITE, 1);
            OpenSpot();
            // Out of the tutorial, opening the spot goes through the details popup.
            Assert.Contains(PopupNameEnum.SpotDetailsPopup, openedPopups);
            GeneratedLevel level = Cast();
            // No fake items: the generator built this board.
            Assert.Null(level.FakeItems);
            Assert.NotEmpty(level.FishLevelItems);

            Get<UseBoosterSignal>().Fire(new UseBoosterSignal.Parameter(BoosterType.SONAR));
            Assert.Equal(0, boosters.GetBoosterCount(BoosterType.SONAR));
            // After sonar, every hidden item's attention layer stays visible for int.MaxValue
            // turns.
            Assert.All(Grid.Items.GetHiddenItems<ItemComponent>(), i => Assert.Equal(int.MaxValue, i.GetComponentInChildren<AttentionLayer>().VisibleForTurns));

            Get<UseBoosterSignal>().Fire(new UseBoosterSignal.Parameter(BoosterType.DYNAMITE));
            Assert.Equal(0, boosters.GetBoosterCount(BoosterType.DYNAMITE));
            // Dynamite reveals every fish at once, without spending a turn.
            Assert.Empty(Grid.Items.GetHiddenItems<ItemComponentFish>());
            Assert.Equal(level.FishLevelItems.Count, Grid.Items.GetRevealedItems<ItemComponentFish>().Count);
            Assert.Equal(BalancingValues.TURNS_PER_LEVEL, Get<GameplayModel>().TurnsLeft.Value);

            PlayUntilTheLevelEnds(false);
            Assert.Equal(level.FishLevelItems.Count, fishInCatchMode.Count);
            LevelEndPopupView end = View<LevelEndPopupView>();
            // The end popup may not be showing; when it is, the run is given up so the summary
            // follows.
            if (end != null) end.GiveUpRunButton.onClick.Invoke();
            Seconds(3f);

            GameplayModel model = Get<GameplayModel>();
            EquipmentVO bait = Get<EquipmentService>().GetEquipment(model.BonusEquipmentId);
            // Expected values are captured before OK: the bait count, the bonus amount, and stored
            // xp plus the run's xp counter.
            int baitBefore = bait.Amount, bonus = model.BonusEquipmentCount, xp = Get<PlayerService>().Xp + model.XpCounter;
            // Soft currency is already credited during the run and matches the run's counter.
            Assert.Equal(model.ScCounter, Currency(CurrencyType.SC));
            View<LevelSummaryPopupView>().OkButtonCenter.onClick.Invoke();
            Assert.Equal(baitBefore + bonus, bait.Amount);
            Assert.Equal(xp, Get<PlayerService>().Xp);
            Assert.Empty(EngineLoop.Exceptions);
        }

        /// <summary>
        /// Checks the end popup's buy-more-moves button with one hard currency short of the price,
        /// then with exactly the price.
        /// </summary>
        [Fact]
        public void BuyingMovesWithTooLittleHardCurrencyIsRefusedAndTheEndPopupStaysForAnotherChoice()
        {
            FinishFirstLesson();
            OpenSpot();
            Cast();
            // Empty tiles are tapped first, and the run ends out of turns.
            PlayUntilTheLevelEnds(true);
            Assert.Equal(new[] { LevelEndReason.OUT_OF_TURNS }, levelEnds);
            LevelEndPopupView end = View<LevelEndPopupView>();
            Assert.True(end.BuyMoreMovesCostLabelButton.gameObject.activeSelf);

            // Assuming the player has no hard currency yet, with cost C this leaves C - 1, which
            // is refused; adding 1 makes C, and buying leaves 0.
            Get<CurrencyService>().AddCurrency(CurrencyType.HC, BalancingValues.EXTRA_TURNS_COST - 1);
            end.BuyMoreMovesCostLabelButton.onClick.Invoke();
            Assert.Equal(0, Get<GameplayModel>().TurnsLeft.Value);
            Assert.Equal(BalancingValues.EXTRA_TURNS_COST - 1, Currency(CurrencyType.HC));
            Assert.Equal(PopupNameEnum.OutOfCurrencyPopup, openedPopups.Last());
            Assert.True(end.gameObject.activeSelf);
            // While the end popup stays up, no tile can be tapped.
            Assert.DoesNotContain(Grid.Tiles.TileMap.Elements, t => t.IsClickable);

            // With the price in hand the same button buys the extra turns.
            Get<CurrencyService>().AddCurrency(CurrencyType.HC, 1);
            end.BuyMoreMovesCostLabelButton.onClick.Invoke();
            Assert.Equal(BalancingValues.EXTRA_TURNS_COUNT, Get<GameplayModel>().TurnsLeft.Value);
            Assert.Equal(0, Currency(CurrencyType.HC));
            Assert.False(end.gameObject.activeSelf);
            Assert.Contains(Grid.Tiles.TileMap.Elements, t => t.IsClickable);
            Assert.Empty(EngineLoop.Exceptions);
        }

        /// <summary>
        /// Adding xp up to the level 2 threshold opens the level up popup, whose button opens the
        /// level's reward box.
        /// </summary>
        [Fact]
        public void ReachingTheXpOfTheNextLevelOpensTheLevelUpPopupWhoseButtonOpensTheLevelsRewardBox()
        {
            PlayerService player = Get<PlayerService>();
            GachaBoxVO box = null;
            // The ?? keeps the first box popup seen, so later popups do not replace it.
            Get<OpenPopupSignal>().Listen(p => box = box ?? (p.PopupProperties as OpenBoxPopupProperties)?.GachaBoxVO);

            // Adds exactly the level 2 threshold.
            player.AddXp(player.GetPlayerLevelDefinition(2).XpForLevel);
            Assert.Equal(2, player.PlayerLevel);
            LevelUpPopupView popup = View<LevelUpPopupView>();
            Assert.Equal("2", popup.NewLevelText.text);

            popup.GetRewardButton.onClick.Invoke();
            Assert.False(popup.gameObject.activeSelf);
            // The opened box is the reward box named by the level 2 definition.
            Assert.Equal(player.GetPlayerLevelDefinition(2).RewardGachaBox, box.Definition.Id);
            Assert.NotEmpty(box.CardList);
        }

        /// <summary>
        /// Places one item of each of seven kinds next to the start, then taps toward them until
        /// each is collected, checking turns, currencies and cards after every tap.
        /// </summary>
        [Fact]
        public void EachTapSpendsOneTurnAndCollectsTheItemUnderItIntoItsReward()
        {
            FinishFirstLesson();
            OpenSpot();
            // One of each kind the generator may draw is laid beside the start, so each is met.
            EquipmentVO equipment = Get<EquipmentService>().GetEquipment(3301);
            // The listener runs on the generated level before it starts, so the placed items are
            // part of the board the player sees.
            Get<GenerateLevelResultSignal>().Listen(level =>
            {
                ILevelItem[] kinds = { new CurrencyItem(LevelItemType.Item_HC) { Amount = 2 }, new EnergyItem { Amount = 1 }, new EnergyRefillItem(),
                    new EquipmentItem { EquipmentVO = equipment, Amount = 2 }, new TurnsPlusItem { Amount = 2 }, new TurnsMinusItem { Amount = 1 }, new OilItem() };
                // Free positions sorted by Manhattan distance from the start, nearest first;
                // kinds[k] goes to free[k], and fewer than seven free positions would throw.
                List<Vector2> free = level.GetFreePositions().OrderBy(p => Math.Abs(p.x - level.StartPosition.x) + Math.Abs(p.y - level.StartPosition.y)).ToList();
                for (int k = 0; k < kinds.Length; k++) level.AddLevelItem(free[k], kinds[k]);
            });
            List<LevelItemType> collected = new List<LevelItemType>();
            Get<LevelItemCollectedSignal>().Listen(item => collected.Add(item.Type));
            Cast();
            GameplayModel model = Get<GameplayModel>();

            // The same seven types as the placed items; the loop ends when all are collected or
            // after 60 taps.
            HashSet<LevelItemType> kinds = new HashSet<LevelItemType> { LevelItemType.Item_HC, LevelItemType.Item_Energy, LevelItemType.Item_EnergyRefill,
                LevelItemType.Item_Equipment, LevelItemType.Item_TurnsPlus, LevelItemType.Item_TurnsMinus, LevelItemType.Item_Oil };
            for (int tap = 0; tap < 60 && !kinds.IsSubsetOf(collected); tap++)
            {
                if (levelEnds.Count > 0)
                {
                    // Out of turns before all are found: the player buys more.
                    Get<CurrencyService>().AddCurrency(CurrencyType.HC, BalancingValues.EXTRA_TURNS_COST);
                    View<LevelEndPopupView>().BuyMoreMovesCostLabelButton.onClick.Invoke();
                    // Cleared so the next iteration does not buy again for the same end.
                    levelEnds.Clear();
                }
                ItemComponentFish fish = Grid.Items.GetRevealedItems<ItemComponentFish>().FirstOrDefault();
                if (fish != null)
                {
                    CatchFish(fish);
                    continue;
                }
                // Heads for the nearest kind still missing, the oil (whose splashes block tiles) last.
                List<ItemComponent> hidden = Grid.Items.GetHiddenItems<ItemComponent>().Where(h => kinds.Contains(h.LevelItem.Type) && !collected.Contains(h.LevelItem.Type)).ToList();
                // Oil stays a target only once it is the last kind missing.
                if (hidden.Any(h => h.LevelItem.Type != LevelItemType.Item_Oil)) hidden.RemoveAll(h => h.LevelItem.Type == LevelItemType.Item_Oil);
                // Picks the clickable tile closest, by Manhattan distance, to any missing item;
                // with no targets DefaultIfEmpty gives 0 for every tile, so the stable sort keeps
                // the first clickable one.
                TileCell tile = Grid.Tiles.TileMap.Elements.Where(t => t.IsClickable)
                    .OrderBy(t => hidden.Select(h => Math.Abs(h.Pos.x - t.Pos.x) + Math.Abs(h.Pos.y - t.Pos.y)).DefaultIfEmpty(0).Min()).First();
                // The item under the tile and every counter are read before the tap, to compute
                // the expected values after it.
                ILevelItem item = Grid.Items.GetItemOnPosition(tile.Pos)?.LevelItem;
                LevelItemType type = item == null ? LevelItemType.Nothing : item.Type;
                int amount = item == null ? 0 : item.Amount;
                int turns = model.TurnsLeft.Value, hc = Currency(CurrencyType.HC), sc = Currency(CurrencyType.SC), energy = Currency(CurrencyType.ENERGY), cards = equipment.CollectionCard.CollectedCards;

                Tap(tile);
                // Turns plus and minus items change turns by their amount; other items leave turns
                // unchanged.
                int turnChange = type == LevelItemType.Item_TurnsPlus ? amount : type == LevelItemType.Item_TurnsMinus ? -amount : 0;
                // The item's change is clamped at 0, then the tap's turn is taken and clamped
                // again. With 5 turns and a TurnsPlus of 2 the result is 6; with 1 turn and a
                // TurnsMinus of 1 it is 0.
                Assert.Equal(Math.Max(0, Math.Max(0, turns + turnChange) - 1), model.TurnsLeft.Value);
                Assert.Equal(hc + (type == LevelItemType.Item_HC ? amount : 0), Currency(CurrencyType.HC));
                Assert.Equal(sc + (type == LevelItemType.Item_SC ? amount : 0), Currency(CurrencyType.SC));
                // An energy refill sets energy to MAX_ENERGY, while an energy item adds its
                // amount.
                Assert.Equal(type == LevelItemType.Item_EnergyRefill ? BalancingValues.MAX_ENERGY : energy + (type == LevelItemType.Item_Energy ? amount : 0), Currency(CurrencyType.ENERGY));
                // Cards grow only when the item is equipment with this same equipment VO.
                Assert.Equal(cards + (item is EquipmentItem && ((EquipmentItem)item).EquipmentVO == equipment ? amount : 0), equipment.CollectionCard.CollectedCards);
            }
            // Checks that every collected type is one of the seven kinds.
            Assert.Superset(kinds, new HashSet<LevelItemType>(collected));
            Assert.Empty(EngineLoop.Exceptions);
        }

        /// <summary>
        /// Checks what the start button takes with a limited bait chosen, and what it does with no
        /// energy left.
        /// </summary>
        [Fact]
        public void TheStartButtonTakesOneEnergyAndOneBaitAndWithNoEnergyOpensTheRefillPopupInstead()
        {
            FinishFirstLesson();
            OpenSpot();
            // A limited bait chosen in the consumable selection.
            EquipmentService equipment = Get<EquipmentService>();
            EquipmentVO bait = equipment.GetEquipment(3301);
            // Two of the bait are given and the bait is set as the spot environment's chosen
            // consumable, so one start leaves one.
            equipment.ChangeEquipmentAmount(bait.Definition.Id, 2);
            equipment.GetEquipmentSetForEnvironment(spot.Definition.EnvironmentCategory).Consumables[EquipmentTypeEnum.BAIT] = bait;

            Get<StartCastMiniGameSignal>().Fire();
            // Starting from MAX_ENERGY, the start takes one energy and one bait and counts one
            // play.
            Assert.Equal(BalancingValues.MAX_ENERGY - 1, Currency(CurrencyType.ENERGY));
            Assert.Equal(1, bait.Amount);
            Assert.Equal(1, spot.PlayCounter);
            Assert.Equal(PopupNameEnum.SpotStartMinigamePopup, openedPopups.Last());

            // Removes the whole energy balance.
            Get<CurrencyService>().RemoveCurrency(CurrencyType.ENERGY, Currency(CurrencyType.ENERGY));
            Get<StartCastMiniGameSignal>().Fire();
            // With no energy, the refill popup opens and neither energy, bait nor play count
            // changes.
            Assert.Equal(PopupNameEnum.RefillEnergyPopup, openedPopups.Last());
            Assert.Equal(0, Currency(CurrencyType.ENERGY));
            Assert.Equal(1, bait.Amount);
            Assert.Equal(1, spot.PlayCounter);
        }

        [Fact]
        public void XpAtTheLastLevelsThresholdIsTheTopLevel()
        {
            PlayerService player = Get<PlayerService>();
            // The index of the last level definition, the count minus one.
            int top = Get<BalancingDefinitions>().PlayerLevelDefinitionList.PlayerLevelDefinition.Count - 1;
            // Xp set exactly at that threshold reaches the top level, where no xp is left to the
            // next level.
            player.SetXp(player.GetPlayerLevelDefinition(top).XpForLevel);
            Assert.Equal(top, player.PlayerLevel);
            Assert.Equal(0, player.XpForNextLevel);
        }
    }
}
