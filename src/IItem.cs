/*
 * Read-only identity of an item: its type, numeric id and rarity.
 */
namespace Briletec
{
	public interface IItem
	{
		ItemTypeEnum ItemType { get; }
		int ItemId { get; }
		RarityEnum Rarity { get; }
	}
}
