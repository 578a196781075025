/*
 * Spawns level items as children of this object through the prefab factory and then answers every
 * query by scanning those children, so the hierarchy itself is the item store. Lookups match an
 * item's Pos exactly, and a reveal raises a signal with the revealed level item. Turn events go to
 * each item, and the random helpers pick among hidden, collectable items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

namespace Briletec
{
	/*
		Stores all level items and spawns them
	 */
	public class GridItems : MonoBehaviour
	{
		[Inject]
		private PrefabFactory prefabFactory;

		[Inject]
		private LevelItemRevealedSignal levelItemRevealedSignal;

		public void SpawnItems(GeneratedLevel level)
		{
			foreach(var levelItem in level.Items)
			{
				SpawnItem(levelItem);
			}
		}

		public ItemComponent SpawnItem(ILevelItem levelItem)
		{
			// The prefab is chosen by the name of the item's Type value, and passing false to
			// SetParent keeps the prefab's local layout.
			var item = prefabFactory.Create("ui", levelItem.Type.ToString());
			item.transform.SetParent(transform, false);
			var component = item.GetComponentInChildren<ItemComponent>();
			component.LevelItem = levelItem;
			component.VisualPos = levelItem.Pos;
			component.Spawn();

			return component;
		}

		public ItemComponent GetItemOnPosition(Vector2 pos)
		{
			// Includes inactive children, so hidden items are still found; returns null when no
			// item has exactly this Pos.
			var items = GetComponentsInChildren<ItemComponent>(true);
			return items.FirstOrDefault(item => item.Pos.Equals(pos));
		}

		public T GetItemOnPosition<T>(Vector2 pos) where T : ItemComponent
		{
			var items = GetComponentsInChildren<T>(true);
			return items.FirstOrDefault(item => item.Pos.Equals(pos));
		}

		/*
			Removes all spawned items
		 */
		public void Reset()
		{
			GameObjectHelper.RemoveAllChildren(gameObject);
		}

		public ItemComponent RevealItemOnPosition(Vector2 pos, bool isRegularReveal, bool silent)
		{
			var item = GetItemOnPosition(pos);
			if(item != null)
			{
				// The signal fires only when an item exists at pos; otherwise null is returned and
				// nothing else happens.
				item.Reveal(isRegularReveal, silent);
				levelItemRevealedSignal.Fire(item.LevelItem);
			}

			return item;
		}

		public void OutOfTurns()
		{
			// Only active items are told here, while TurnEnded also reaches inactive ones.
			foreach(var item in GetComponentsInChildren<ItemComponent>())
			{
				item.OnOutOfTurns();
			}
		}

		public void TurnEnded()
		{
			foreach(var item in GetComponentsInChildren<ItemComponent>(true))
			{
				item.TurnEnded();
			}
		}

		public void RemoveItem(ItemComponent item)
		{
			// Deactivating first keeps the item out of later active-only child scans in this
			// frame, since Destroy only takes effect at the end of the frame.
			item.gameObject.SetActive(false);
			Destroy(item.gameObject);
		}

		public void RemoveItem(FishLevelItem fishLevelItem)
		{
			// Stops at the first active fish component that wraps this level item.
			foreach(var fish in GetComponentsInChildren<ItemComponentFish>())
			{
				if(fish.LevelItem == fishLevelItem)
				{
					RemoveItem(fish);
					break;
				}
			}
		}

		public List<T> GetRevealedItems<T>() where T : ItemComponent
		{
			var items = new List<T>(GetComponentsInChildren<T>());
			return items.FindAll(f => f.LevelItem.IsRevealed);
		}

		public List<T> GetHiddenItems<T>() where T : ItemComponent
		{
			var items = new List<T>(GetComponentsInChildren<T>());
			// Hidden means not yet revealed and also collectable; only active items are scanned.
			return items.FindAll(i => !i.LevelItem.IsRevealed && i.LevelItem.IsCollectable);
		}

		public List<T> GetHiddenPositiveItems<T>() where T : ItemComponent
		{
			var items = new List<T>(GetComponentsInChildren<T>());
			return items.FindAll(i => !i.LevelItem.IsRevealed && i.LevelItem.IsCollectable && i.LevelItem.IsPositiveItem);
		}

		public T GetRandomItem<T>()
		{
			var items = GetComponentsInChildren<T>();
			// Random.Range with int arguments excludes the upper bound, so any index from 0 to
			// Length-1 can be picked; an empty result gives default.
			return items.Length > 0 ? items[UnityEngine.Random.Range(0, items.Length)] : default(T);
		}

		public T GetRandomHiddenItem<T>() where T : ItemComponent
		{
			var items = GetHiddenItems<T>();
			return items.Count > 0 ? items[UnityEngine.Random.Range(0, items.Count)] : null;
		}

		public List<T> GetRandomHiddenItems<T>(int amout) where T : ItemComponent
		{
			var items = GetHiddenItems<T>();
			// Shuffles the filtered copy and takes the first amout entries, capped by the count:
			// asking for 5 with 3 hidden items returns all 3.
			RandomExtensions.Shuffle<T>(items, new System.Random());
			return items.GetRange(0, Mathf.Min(amout, items.Count));
		}

		public void TeaseRandomItem<T>(int turnAmount) where T : ItemComponent
		{
			var item = GetRandomHiddenItem<T>();
			if(item != null)
			{
				item.TeaseItem(turnAmount);
			}
		}

		/*
			Teases a random hidden, collectable, positive item that is not a fish
		 */
		public void TeaseRandomInterestingItem(int turnAmount)
		{
			var items = new List<ItemComponent>(GetComponentsInChildren<ItemComponent>());
			items = items.FindAll(i => !i.LevelItem.IsRevealed && i.LevelItem.IsCollectable && i.LevelItem.IsPositiveItem && !(i.LevelItem.Type == LevelItemType.Item_Fish));
			if(items.Count > 0)
			{
				items[UnityEngine.Random.Range(0, items.Count)].TeaseItem(turnAmount);
			}
		}
	}
}
