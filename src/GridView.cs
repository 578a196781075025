/*
 * Runs the board for one level and reacts to injected signals: tile clicks, item collection,
 * boosters, giving up, fish-catch results, buying moves, and changes to the turns left. OpenCell
 * is the main path. It opens a tile, may spawn the fake item scheduled for the current turn, and
 * reveals the item underneath. It then collects finished artifacts and, on a regular turn, moves
 * items, spends a turn and updates the hint counters. UpdateTiles then reapplies obstacles,
 * blockers and clickability and checks whether the level should end. InitGrid stores the
 * dimensions that camera zoom-out needs, and OnStartLevel must set the level before any click or
 * booster handler runs, since they all read it.
 */
using System.Collections.Generic;
using DG.Tweening;
using Briletec.Grid;
using UnityEngine;
using Zenject;

namespace Briletec
{
	public class GridView : MonoBehaviour
	{
		//references
		public GridCamera GridCamera;
		public GridTiles Tiles;
		public GridItems Items;
		public GameObject FxLayer;
		public GameObject ThemeLayer;

		//inject
		[Inject] private PrefabFactory prefabFactory = null;
		[Inject] private ObjectPool objectPool = null;
		[Inject] private AssetBundleService assetBundleService = null;
		[Inject] private GameplayModel gameplayModel = null;
		[Inject] private StartCatchModeSignal startCatchModeSignal = null;
		[Inject] private SoundService soundService = null;
		[Inject] private ShowOverlayTextSignal showOverlayTextSignal = null;
		[Inject] private ClickTileSignal clickTileSignal = null;
		[Inject] private CollectItemSignal collectItemSignal = null;
		[Inject] private StartLevelSignal startLevelSignal = null;
		[Inject] private EndLevelSignal endLevelSignal = null;
		[Inject] private UseBoosterSignal useBoosterSignal = null;
		[Inject] private GiveUpSpotSignal giveUpSpotSignal = null;
		[Inject] private CatchFishResultSignal catchFishResultSignal = null;
		[Inject] private BuyMoreMovesResultSignal buyMoreMovesResultSignal = null;
		[Inject] private LevelSummarySignal levelSummarySignal = null;
		[Inject] private CellOpenedSignal cellOpenedSignal = null;
		[Inject] private EnableClickBlockerSignal enableClickBlockerSignal = null;

		//private fields
		private int columns;
		private int rows;
		/// <summary>
		/// turnsWithoutReveal counts regular turns since any item was revealed, and
		/// turnsWithoutFishReveal counts turns since a fish was revealed, seen or teased;
		/// CheckHints compares both against the level's limits.
		/// </summary>
		private int turnsWithoutReveal;
		private int turnsWithoutFishReveal;
		/// <summary>
		/// Null until OnStartLevel runs, so OpenCell and the click, booster and buy-moves handlers
		/// depend on a level having started.
		/// </summary>
		private GeneratedLevel level;

		//constructor
		public GridView()
		{
		}

		//public methods
		[Inject]
		public void Init()
		{
			//listen signals
			gameplayModel.TurnsLeft.Updated += OnTurnsLeftUpdated;
			clickTileSignal.Listen(OnClickTile);
			collectItemSignal.Listen(OnCollectItem);
			startLevelSignal.Listen(OnStartLevel);
			useBoosterSignal.Listen(OnUseBooster);
			giveUpSpotSignal.Listen(OnGiveUpSpot);
			catchFishResultSignal.Listen(OnCatchFishResult);
			buyMoreMovesResultSignal.Listen(OnBuyMoreMovesResult);
		}

		private void OnDestroy()
		{
			//unlisten signals
			gameplayModel.TurnsLeft.Updated -= OnTurnsLeftUpdated;
			clickTileSignal.Unlisten(OnClickTile);
			startLevelSignal.Unlisten(OnStartLevel);
			collectItemSignal.Unlisten(OnCollectItem);
			useBoosterSignal.Unlisten(OnUseBooster);
			giveUpSpotSignal.Unlisten(OnGiveUpSpot);
			catchFishResultSignal.Unlisten(OnCatchFishResult);
			buyMoreMovesResultSignal.Unlisten(OnBuyMoreMovesResult);

		}

		public void Show()
		{
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		/// <summary>
		/// The column and row counts are kept so that OnCatchFishResult can zoom the camera back
		/// out to the full board.
		/// </summary>
		public void InitGrid(EnvironmentCategoryEnum environmentCategory, int columns, int rows)
		{
			this.columns = columns;
			this.rows = rows;

			//spawn tiles
			Tiles.SpawnTiles(columns, rows);
			InitEnvironment(environmentCategory);
			GridCamera.ShowFullBoard(columns, rows);
		}

		private void InitEnvironment(EnvironmentCategoryEnum environmentCategory)
		{
			// The prefab name is built from the enum value, for example "Theme_" plus the category
			// name; if Create returns null, the theme layer stays empty.
			var theme = prefabFactory.Create("ui", "Theme_" + environmentCategory);
			if (theme != null)
			{
				theme.transform.SetParent(ThemeLayer.transform, false);
			}
		}

		public void ClearGrid()
		{
			Tiles.Reset();
			Items.Reset();
		}

		private void OnStartLevel(GeneratedLevel generatedLevel)
		{
			// ShowLevelSummary hides these objects, so they are reactivated here for the new
			// level.
			Tiles.gameObject.SetActive(true);
			Items.gameObject.SetActive(true);

			level = generatedLevel;
			Items.SpawnItems(level);
			// TeaseStartItems is the number of random hidden fish that are teased for
			// StartTeaseTime at the start.
			var teaseItems = Items.GetRandomHiddenItems<ItemComponentFish>(level.TeaseStartItems);
			foreach (var teaseItem in teaseItems)
			{
				teaseItem.TeaseItem(level.StartTeaseTime);
			}

			// Resetting the counters keeps hint timing from a previous level from carrying over.
			turnsWithoutReveal = 0;
			turnsWithoutFishReveal = 0;

			//open first cell
			OpenCell(level.StartPosition, false, true);
		}

		private void OnClickTile(ClickTileSignal.Parameter parameter)
		{
			// Clicks are ignored once the turns reach zero.
			if (gameplayModel.TurnsLeft.Value > 0)
			{
				// The item is looked up before opening the cell, so both chance rolls apply only
				// to cells that held no item; the second roll runs after OpenCell has moved the
				// items, so it checks the neighbours at their new positions.
				var item = Items.GetItemOnPosition(parameter.Position);
				if (item == null && Random.Range(0f, 1f) < level.RevealFleeingFishChance)
				{
					RevealFishOnAdjesantTiles(parameter.Position);
				}

				OpenCell(parameter.Position, true, false);

				if (item == null && Random.Range(0f, 1f) < level.RevealIncommingFishChance)
				{
					RevealFishOnAdjesantTiles(parameter.Position);
				}
			}
		}

		/// <summary>
		/// Reveal nearby fish by teasing them
		/// </summary>
		/// <param name="pos"></param>
		private void RevealFishOnAdjesantTiles(Vector2 pos)
		{
			// Only unopened neighbours are checked; each fish found is teased for one turn and
			// resets the fish-hint counter.
			var locatedTiles = Tiles.TileMap.GetAdjacentElements(pos, AdjacentDirections.TWO_AXIS);
			foreach (var tile in locatedTiles)
			{
				if (!tile.IsOpened)
				{
					var item = Items.GetItemOnPosition<ItemComponentFish>(tile.Pos);
					if (item != null)
					{
						turnsWithoutFishReveal = 0;
						item.TeaseItem(1);
					}
				}
			}
		}

		private void OnCollectItem(ItemComponent item)
		{
			//add collected item count
			gameplayModel.CollectLevelItem(item.LevelItem);

			// Fish are not removed here: the camera zooms in first, and catch mode starts in the
			// zoom callback. The fish is removed later by OnCatchFishResult.
			switch (item.LevelItem.Type)
			{
				case LevelItemType.Item_TurnsMinus:
				case LevelItemType.Item_TurnsPlus:
					UpdateTiles();
					Items.RemoveItem(item);
					break;
				case LevelItemType.Item_Fish:

					//zoom in
					GridCamera.ZoomInCatchMode(item.Pos,
						() => { startCatchModeSignal.Fire((FishLevelItem)item.LevelItem); });
					break;
				case LevelItemType.Item_Oil:
					// Each splash offset is relative to the oil's cell. A splash spawns only on
					// unopened tiles without an obstacle and lasts 3 turns. Its logical Pos is set
					// at once, while VisualPos starts at the oil and tweens to the target over one
					// turn length.
					var oilItem = (ItemComponentOil)item;
					foreach (var point in oilItem.SplashSpawnPoints)
					{
						var pos = item.Pos + point;
						var splashTile = Tiles.GetTileOnPosition(pos);
						if (!splashTile.IsOpened && !splashTile.HasObstacle)
						{
							var basicItem = new BasicLevelItem(LevelItemType.Item_OilSplash);
							var blockerItem = Items.SpawnItem(basicItem);
							blockerItem.TurnsLeft = 3;
							blockerItem.Pos = pos;
							blockerItem.VisualPos = item.Pos;

							DOTween.To(
								() => { return blockerItem.VisualPos;},
								x => { blockerItem.VisualPos = x;},
								pos,
								GridConstants.TURNLENGTH);
						}
					}

					break;
				default:
					Items.RemoveItem(item);
					break;
			}
		}

		private void OnCatchFishResult(CatchFishResultSignal.CatchFishResultVO catchFishResultVO)
		{
			// On a retry, the fish stays and the camera remains in catch mode.
			if (!catchFishResultVO.RetryCatch)
			{
				//remove item
				Items.RemoveItem(catchFishResultVO.FishLevelItem);

				//zoom out catch mode
				GridCamera.ZoomOutCatchMode(columns, rows);

				UpdateTiles();
			}
		}

		private void OnBuyMoreMovesResult(BuyMoreMovesResultSignal.Parameter parameter)
		{
			// After buying moves the turn count is above zero again, so UpdateTiles makes the
			// tiles clickable again; every hidden positive fish is then teased as at level start.
			UpdateTiles();

			turnsWithoutReveal = 0;
			turnsWithoutFishReveal = 0;

			var fishItems = Items.GetHiddenPositiveItems<ItemComponentFish>();
			foreach (var fishItem in fishItems)
			{
				fishItem.TeaseItem(level.StartTeaseTime);
			}
		}

		private void OnUseBooster(UseBoosterSignal.Parameter parameter)
		{
			switch (parameter.BoosterType)
			{
				case BoosterType.SONAR:

					//play
					soundService.PlaySfx(SoundId.GP_BoosterSonar);

					//overlay
					showOverlayTextSignal.Fire(new ShowOverlayTextSignal.Parameter(
						L10N.GetTextId("ActivateBooster_" + parameter.BoosterType), Color.magenta));

					//behavior
					var allItems = Items.GetHiddenItems<ItemComponent>();
					foreach (var item in allItems)
					{
						// int.MaxValue is passed as the tease duration, the largest value an int
						// can hold.
						item.TeaseItem(int.MaxValue);
					}
					break;
				case BoosterType.DYNAMITE:

					//play
					soundService.PlaySfx(SoundId.GP_BoosterDynamite);

					//overlay
					showOverlayTextSignal.Fire(new ShowOverlayTextSignal.Parameter(
						L10N.GetTextId("ActivateBooster_" + parameter.BoosterType), Color.magenta));

					//behavior
					var items = Items.GetHiddenItems<ItemComponentFish>();
					foreach (var item in items)
					{
						// Each cell is opened as a silent, non-regular turn: no turn is spent and
						// no items move.
						OpenCell(item.Pos, false, true);
					}

					break;
			}
		}

		private void OnGiveUpSpot(GiveUpSpotSignal.Parameter parameter)
		{
			//make all tiles not clickable
			Tiles.SetAllTilesClickable(false);

			//make player unable to interact with items
			enableClickBlockerSignal.Fire(new EnableClickBlockerSignal.ClickBlockerProperties(true, 0, false));

			//show positive items
			var hiddenPositiveItems = Items.GetHiddenPositiveItems<ItemComponent>();

			var hasHiddenItems = hiddenPositiveItems.Count > 0;
			if (hasHiddenItems)
			{
				showOverlayTextSignal.Fire(new ShowOverlayTextSignal.Parameter(L10N.GetTextId("OverlayText_HiddenItems"), Color.black));

				for(int i = 0; i < hiddenPositiveItems.Count; i++)
				{
					var item = hiddenPositiveItems[i];
					// Reveals are staggered 0.2 s apart, and the summary follows the last one
					// after 1.5 s; with 3 items, the reveals happen at 0, 0.2 and 0.4 s and the
					// summary at 2.1 s.
					DOTween.Sequence()
						.PrependInterval(i * 0.2f)
						.OnComplete(() => RevealLostItem(item.Pos));
				}

				DOTween.Sequence()
					.PrependInterval(hiddenPositiveItems.Count * 0.2f + 1.5f)
					.OnComplete(() => ShowLevelSummary(parameter.RetrySpot));
			}
			else
			{
				ShowLevelSummary(parameter.RetrySpot);
			}
		}

		private void ShowLevelSummary(bool retrySpot)
		{
			//hide grid
			Tiles.gameObject.SetActive(false);
			Items.gameObject.SetActive(false);

			levelSummarySignal.Fire(new LevelSummarySignal.Parameter(retrySpot));
		}

		private void RevealLostItem(Vector2 pos)
		{
			Items.RevealItemOnPosition(pos, false, false);
		}

		/// <summary>
		/// The argument is ignored and the model value is read instead; zero ends item behaviour
		/// for the level, and any other value advances the items by one turn.
		/// </summary>
		private void OnTurnsLeftUpdated(int turns)
		{
			if (gameplayModel.TurnsLeft.Value == 0)
			{
				Items.OutOfTurns();
			}
			else
			{
				Items.TurnEnded();
			}
		}

		public void OpenCell(Vector2 pos, bool regularTurn, bool silent)
		{
			Tiles.OpenTileOnPosition(pos);

			//fake items
			if (level.FakeItems != null)
			{
				ILevelItem fake = level.FakeItems[gameplayModel.TurnCounter];
				if (fake != null && !(fake is EmptyLevelItem))
				{
					fake.Pos = pos;
					Items.SpawnItem(fake);
				}
			}

			//reveal items
			var item = Items.RevealItemOnPosition(pos, true, silent);

			//after we show them, we open them
			CheckArtifacts();

			//track turns
			if (regularTurn)
			{
				//sfx
				if (item == null)
				{
					soundService.PlaySfx(SoundId.GetMoveSound());

					//dig effect
					if (!silent)
					{
						SpawnFx("FX_OpenTile", pos);
					}
				}

				//move items
				MoveItems();

				// CheckHints runs after the decrement, so it sees zero on the final turn and gives
				// no hint.
				gameplayModel.ChangeTurnsLeft(-1);
				gameplayModel.TurnCounter++;

				//hints
				CheckHints(item);
			}

			//check tiles
			UpdateTiles();

			//adjacent unopened tiles
			var tiles = Tiles.GetAdjacentInteractableTiles(pos);
			cellOpenedSignal.Fire(new CellOpenedSignal.Parameter(pos, tiles));
		}

		private void SpawnFx(string fxName, Vector2 pos)
		{
			GameObject go = objectPool.GetPooledParticle("ui", fxName);
			go.transform.SetParent(FxLayer.transform, false);
			// Grid x maps to world x and grid y to negative world z, slightly above the ground;
			// for example (2,3) becomes (2, 0.01, -3).
			go.transform.position = new Vector3(pos.x, 0.01f, -pos.y);
			ParticleSystem ps = go.GetComponent<ParticleSystem>();
			ps.Play();
		}

		private void CheckOutOfActions()
		{
			//fish on grid?
			bool fishOnGrid = Items.GetRevealedItems<ItemComponentFish>().Count > 0;

			// The level never ends while a revealed fish is still on the grid. Otherwise the
			// checks run in order: no hidden positive items (only when the level has no fake
			// items, which can still appear), then no usable tiles, then no turns.
			if (!fishOnGrid)
			{
				//turns left? 
				var turnsLeft = gameplayModel.TurnsLeft.Value > 0;

				//tiles left?
				var tilesLeft = Tiles.GetOpenTileCount() > 0 && Tiles.GetClickableTileCount() > 0;

				//items left?
				var itemsLeft = Items.GetHiddenPositiveItems<ItemComponent>().Count > 0;

				if (!itemsLeft && level.FakeItems == null)
				{
					endLevelSignal.Fire(new EndLevelSignal.Parameter(LevelEndReason.NO_MORE_ITEMS));
				}
				else if (!tilesLeft)
				{
					endLevelSignal.Fire(new EndLevelSignal.Parameter(LevelEndReason.NO_MORE_TILES));
				}
				else if (!turnsLeft)
				{
					endLevelSignal.Fire(new EndLevelSignal.Parameter(LevelEndReason.OUT_OF_TURNS));
				}
			}
		}

		private void CheckHints(ItemComponent item)
		{
			if (gameplayModel.TurnsLeft.Value == 0)
			{
				//no hint on last turn
				return;
			}

			// Empty cells raise both counters; any revealed item resets the general counter, and a
			// fish also resets the fish counter.
			if (item == null)
			{
				turnsWithoutReveal++;
				turnsWithoutFishReveal++;
			}
			else
			{
				turnsWithoutReveal = 0;

				if (item.LevelItem.Type == LevelItemType.Item_Fish)
				{
					turnsWithoutFishReveal = 0;
				}
			}

			//if there is a revealed fish on the grid, safe
			var fishOnGrid = Items.GetRevealedItems<ItemComponentFish>();
			// A visible fish already counts as a fish reveal, so the counter resets and no extra
			// fish is teased.
			if (fishOnGrid.Count > 0)
			{
				turnsWithoutFishReveal = 0;
			}

			//expose fish
			if (turnsWithoutFishReveal >= level.MaxTurnsWithoutFishReveal)
			{
				Items.TeaseRandomItem<ItemComponentFish>(level.StartTeaseTime);
				turnsWithoutFishReveal = 0;
			}

			//turns without reveal
			if (turnsWithoutReveal >= level.MaxTurnsWithouthReveal)
			{
				Items.TeaseRandomInterestingItem(1);
				turnsWithoutReveal = 0;
			}
		}

		private void CheckArtifacts()
		{
			var artifacts = Items.GetComponentsInChildren<ItemComponentArtifact>();
			foreach (var artifact in artifacts)
			{
				//collected?
				bool collected = false;
				var item = (ArtifactLevelItem)artifact.LevelItem;
				var poses = item.GetBlockedShapePositions();
				foreach (var pos in poses)
				{
					var tile = Tiles.TileMap[pos.x, pos.y];
					if (!tile.IsOpened)
					{
						collected = true;
					}
				}

				//collect
				if (!collected)
				{
					artifact.Collect();
				}
			}
		}

		private void MoveItems()
		{
			// Called once per regular turn, so each mover steps at most one tile per turn.
			var gridMovers = Items.GetComponentsInChildren<GridMover>();
			foreach (var gridMover in gridMovers)
			{
				MoveItem(gridMover);
			}
		}

		private void MoveItem(GridMover gridMover)
		{
			if (gridMover == null)
			{
				return;
			}

			if (!gridMover.enabled)
			{
				return;
			}

			//adjacent tiles
			var adjacentTiles = Tiles.TileMap.GetAdjacentElements(
				gridMover.GetComponent<ItemComponent>().Pos, gridMover.Directions);

			//unopened tile without items
			var followTiles = new List<TileCell>();
			// Candidates are unopened adjacent tiles in the mover's directions that hold no item;
			// if there are none, the item stays put.
			foreach (var tile in adjacentTiles)
			{
				if (!tile.IsOpened)
				{
					var item = Items.GetItemOnPosition(tile.Pos);
					if (item == null)
					{
						//no item
						followTiles.Add(tile);
					}
				}
			}

			//pick one
			if (followTiles.Count > 0)
			{
				var newPos = followTiles[Random.Range(0, followTiles.Count)].Pos;

				var itemComponent = gridMover.GetComponent<ItemComponent>();
				// Pos changes at once, so movers handled later in the same pass treat this tile as
				// occupied; only the visual position is tweened.
				itemComponent.Pos = newPos;

				DOTween.To(
					() => { return itemComponent.VisualPos;},
					x => { itemComponent.VisualPos = x;},
					newPos,
					GridConstants.TURNLENGTH);
			}
		}

		private void UpdateTiles()
		{
			//apply grid obstacle on tiles
			Tiles.ApplyGridObstacles(Items.GetComponentsInChildren<GridObstacle>());

			//apply grid disabled state on tiles
			Tiles.ApplyGridBlockers(Items.GetComponentsInChildren<GridBlocker>());

			if (gameplayModel.TurnsLeft.Value == 0)
			{
				Tiles.SetAllTilesClickable(false);
			}
			else
			{
				Tiles.UpdateTilesClickable();
			}

			//check for out of actions
			CheckOutOfActions();
		}
	}
}
