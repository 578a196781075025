/*
 * Where a booster is applied: on the grid or in a fight.
 */
namespace Briletec
{
	public enum BoosterUseType
	{
		Grid,
		Fight
	}
}
