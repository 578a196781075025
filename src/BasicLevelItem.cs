/*
 * Holds the state shared by every board item: type, amount, grid position, the collected,
 * collectable, revealed and positive flags, and a 0/1 occupancy shape. Subclasses set Type and the
 * flags in their constructors, and some override Rarity, which is COMMON here.
 * GetBlockedShapePositions turns the shape into board cells relative to Pos.
 * GeneratedLevel.AddLevelItem sets Pos, so it must run before that method gives real cells.
 */
namespace Briletec
{
    using System.Collections.Generic;
    using UnityEngine;

    public class BasicLevelItem : ILevelItem
    {
        /// <summary>
        /// Defaults to 1, and items that the generator gives no amount keep this value.
        /// </summary>
        private int amount = 1;
        private bool isPositiveItem = true;
        /// <summary>
        /// Covers a single cell unless a subclass or the Shape setter replaces it. The setter
        /// stores the array it is given, not a copy.
        /// </summary>
        protected int[,] shape = new int[,] { { 1 } };

        public BasicLevelItem()
        {
        }

        public BasicLevelItem(LevelItemType type)
        {
            this.Type = type;
        }

        public LevelItemType Type
        {
            get;
            set;
        }

        public int Amount
        {
            get
            {
                return this.amount;
            }

            set
            {
                this.amount = value;
            }
        }

        public Vector2 Pos
        {
            get;
            set;
        }

        public bool IsCollected
        {
            get;
            set;
        }

        public virtual RarityEnum Rarity
        {
            get
            {
                return RarityEnum.COMMON;
            }
        }

        public bool IsCollectable
        {
            get;
            set;
        }

        public bool IsPositiveItem
        {
            get
            {
                return this.isPositiveItem;
            }

            set
            {
                this.isPositiveItem = value;
            }
        }

        public bool IsRevealed
        {
            get;
            set;
        }

        public int[,] Shape
        {
            get
            {
                return shape;
            }
            set
            {
                shape = value;
            }
        }

        /// <summary>
        /// Example: shape {{1,1},{1,0}} at Pos (3,5) yields (3,5), (4,5) and (3,6). A cell holding
        /// any value other than 1 is skipped.
        /// </summary>
        public List<Vector2> GetBlockedShapePositions()
        {
            List<Vector2> blockedPositions = new List<Vector2>();

            for (int y = 0; y < shape.GetLength(0); y++)
            {
                for (int x = 0; x < shape.GetLength(1); x++)
                {
                    // Indexing is [y, x], matching the loop bounds that use dimension 0 for y and 1 for x,
                    // so rectangular shapes are read row by row.
                    if (shape[y, x] == 1)
                    {
                        blockedPositions.Add(new Vector2(this.Pos.x + x, this.Pos.y + y));
                    }
                }
            }

            return blockedPositions;
        }
    }
}
