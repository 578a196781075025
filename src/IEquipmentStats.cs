/*
 * Returns a float value for any EquipmentStatEnum key on a piece of equipment.
 */
namespace Briletec
{
	public interface IEquipmentStats
	{
		float GetEquipmentStatValue(EquipmentStatEnum  equipmentStat);
	}
}
