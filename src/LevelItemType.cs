/*
 * Things a level can contain; Nothing is 0, so a default value means no item.
 */
namespace Briletec {
	public enum LevelItemType {
		Nothing,
		Item_HC,
		Item_SC,
		Item_Fish,
		Item_Artifact,
		Item_Rock,
		Item_Wood,
		Item_Energy,
		Item_EnergyRefill, 
		Item_Equipment,
		Item_TurnsMinus,
		Item_TurnsPlus,
		Item_Oil,
		Item_OilSplash
	}
}
