/*
 * Holds one generated board: a Columns by Rows map with one item slot per cell, the list of placed
 * items, and the per-level tuning values that LevelGenerator fills in. AddLevelItem writes to both
 * the map and Items. GetFreePositions reads only the map, so a cell stays occupied even after its
 * item is removed from Items. When FakeItems is set, FishLevelItems and GetTeaserItems read it in
 * place of Items.
 */
namespace Briletec
{
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    public class GeneratedLevel
    {
        public readonly int Columns;
        public readonly int Rows;
        public readonly List<ILevelItem> Items = new List<ILevelItem>();
        private readonly Map2d<ILevelItem> map;

        // Level settings:
        public List<ILevelItem> FakeItems;
        public Vector2 StartPosition;
        public int TeaseStartItems;
        /// <summary>
        /// SetLevelDifficulty in LevelGenerator replaces these defaults.
        /// </summary>
        public int StartTeaseTime = 1;
        public int MaxTurnsWithoutFishReveal = 3;
        public int MaxTurnsWithouthReveal = 4;
        public float RevealIncommingFishChance;
        public float RevealFleeingFishChance;

        public GeneratedLevel(int columns, int rows)
        {
            this.Columns = columns;
            this.Rows = rows;
            this.map = new Map2d<ILevelItem>(new Vector2(this.Columns, this.Rows));
        }

        public List<FishLevelItem> FishLevelItems
        {
            get
            {
                // Builds a new list on every call, so adding to the result does not change the
                // level.
                return this.FakeItems != null ? this.FakeItems.OfType<FishLevelItem>().ToList() : this.Items.OfType<FishLevelItem>().ToList();
            }
        }

        public void AddLevelItem(Vector2 pos, ILevelItem item)
        {
            // A second item at the same position replaces the first in the map, but both stay in
            // Items.
            item.Pos = pos;
            this.map[pos.x, pos.y] = item;
            this.Items.Add(item);
        }

        public List<ILevelItem> GetTeaserItems()
        {
            var tmpList = (this.FakeItems ?? this.Items);
            // Fish come first, ordered by definition rarity, then equipment, then HC items. The
            // cast requires every Item_Fish entry to be a FishLevelItem.
            List<ILevelItem> teaseItems = tmpList.FindAll(i => i.Type == LevelItemType.Item_Fish).OrderBy(o => ((FishLevelItem)o).FishVO.Definition.Rarity).ToList();
            List<ILevelItem> hcItems = tmpList.FindAll(i => i.Type == LevelItemType.Item_HC);
            List<ILevelItem> equipmentItems = tmpList.FindAll(i => i.Type == LevelItemType.Item_Equipment);
            teaseItems.AddRange(equipmentItems);
            teaseItems.AddRange(hcItems);
            return teaseItems;
        }

        public List<Vector2> GetFreePositions()
        {
            var positions = new List<Vector2>();
            // Scans row by row, so before any shuffle the list runs (0,0), (1,0) and onward across
            // each row.
            for (int y = 0; y < this.map.Size.y; y++)
            {
                for (int x = 0; x < this.map.Size.x; x++)
                {
                    ILevelItem item = this.map[x, y];
                    if (item == null)
                        positions.Add(new Vector2(x, y));
                }
            }

            return positions;
        }
    }
}
