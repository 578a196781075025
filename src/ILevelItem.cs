/*
 * Mutable state of one level item: type, amount, position, a 2D shape grid, positive flag, and
 * reveal and collect flags. Rarity is read-only.
 */
namespace Briletec
{
	using System;
	using UnityEngine;

	public interface ILevelItem
	{
		LevelItemType Type { get; set; }
		int Amount { get; set; }
		Vector2 Pos { get; set; }
		bool IsPositiveItem { get; set; }
		int[,] Shape { get; set; }
		bool IsRevealed { get; set; }
		bool IsCollectable { get; set; }
		bool IsCollected { get; set; }
		RarityEnum Rarity { get; }
	}
}
