/*
 * Creates a Columns by Rows grid of tile cells, keeps them in a position-indexed map and maintains
 * their obstacle, blocked, opened and clickable flags. TileMap is only filled by SpawnTiles, so
 * that must run before the other methods. A tile counts as clickable when it is interactable and
 * at least one of its two-axis neighbours is opened. UpdateTilesClickable and
 * GetClickableTileCount share this rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

namespace Briletec
{
	/*
		Stores all tiles and spawns them
	 */
	public class GridTiles : MonoBehaviour
	{
		[Inject]
		private PrefabFactory prefabFactory;

		public Map2d<TileCell> TileMap;
		
		/*
			Spawns gameobjects and sets their pos to that of a generated tile item
		 */
		public void SpawnTiles(int Columns, int Rows)
		{
		
			// The map's x is the column and y the row, so TileMap[i, j] holds the tile at column
			// i, row j.
			TileMap = new Map2d<TileCell>(new Vector2(Columns, Rows));
			for(int j = 0; j < Rows; ++j)
			{
				for(int i = 0; i < Columns; ++i)
				{
					TileCell tile = SpawnTile(i,j);
					TileMap[i, j] = tile;
				}
			}
		}

		/*
			Creates gameobject, names it TileCellView_x_y and parents it to this.
		 */
		private TileCell SpawnTile(int x, int y)
		{
			var item = prefabFactory.Create("ui", "TileCellView");
			item.transform.SetParent(transform, false);
			// For example, column 2, row 3 becomes TileCellView_2_3.
			item.name = "TileCellView_"+x+"_"+y;
			var tile = item.GetComponent<TileCell>();
			tile.Pos = new Vector2(x,y);
			tile.VisualPos = tile.Pos;

			return tile;
		}

		/*
			Resets the state of the tiles
		 */
		public void Reset()
		{
			// Tile objects are not re-created; each existing cell resets itself.
			foreach(var tilecell in TileMap.Elements)
			{
				tilecell.Reset();
			}
		}

		public TileCell GetTileOnPosition(Vector2 pos)
		{
			return TileMap.GetElement(pos);
		}

		public void OpenTileOnPosition(Vector2 pos)
		{
			TileMap.GetElement(pos).IsOpened = true;
		}

		/*
			Checks the given adjacent cells around a pos for an open tile.
		 */
		public bool IsAdjacentCellOpen(Vector2 pos, List<Vector2> adjacentElements)
		{
			
			var adjacent = TileMap.GetAdjacentElements( pos, adjacentElements);

			foreach(var cell in adjacent)
			{
				// Returns on the first opened neighbour; false when none of the returned cells is
				// opened.
				if(cell.IsOpened)
				{
					return true;
				}
			}

			return false;

		}

		public void ApplyGridObstacles(GridObstacle[] itemList)
		{
			foreach(var cell in TileMap.Elements)
			{
				// Every flag is cleared first, so the array must list all current obstacles, and
				// any tile left out loses its flag.
				cell.HasObstacle = false;
			}

			foreach(var item in itemList)
			{
				TileMap.GetElement( item.GetComponent<BasicCell>().Pos).HasObstacle = true;
			}
		}

		public void ApplyGridBlockers(GridBlocker[] itemList)
		{
			foreach(var cell in TileMap.Elements)
			{
				cell.IsBlocked = false;
			}

			foreach(var item in itemList)
			{
				// Disabled blockers are skipped, and only interactable neighbours in the blocker's
				// BlockTiles directions get marked.
				if(item.enabled)
				{
					var adjacent = TileMap.GetAdjacentElements( item.GetComponent<BasicCell>().Pos, item.BlockTiles);
					foreach(var tileCell in adjacent)
					{
						if(tileCell.IsCellInteractable())
						{
							tileCell.IsBlocked = true;
						}
					}
				}
			}
		}

		public void SetAllTilesClickable(bool clickable)
		{
			foreach(var tileCell in TileMap.Elements)
			{
				tileCell.IsClickable = clickable;
			}
		}

		public void UpdateTilesClickable()
		{
			foreach(var tileCell in TileMap.Elements)
			{
				tileCell.IsClickable = tileCell.IsCellInteractable() && IsAdjacentCellOpen(tileCell.Pos, AdjacentDirections.TWO_AXIS);
			}
		}

		public int GetClickableTileCount()
		{
			// Counts with the same rule as UpdateTilesClickable, without changing any flag.
			return TileMap.Elements.Count(t => t.IsCellInteractable() && IsAdjacentCellOpen(t.Pos,AdjacentDirections.TWO_AXIS));
		}

		public int GetOpenTileCount()
		{
			return TileMap.Elements.Count(t => t.IsOpened);
		}

		public List<Vector2> GetAdjacentInteractableTiles(Vector2 pos)
		{
			var result = new List<Vector2>();

			var cells = TileMap.GetAdjacentElements(pos, AdjacentDirections.TWO_AXIS);

			foreach(var c in cells)
			{
				if(c.IsCellInteractable())
				{
					result.Add(c.Pos);
				}
			}

			return result;

		}
	}
}
