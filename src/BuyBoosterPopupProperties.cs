/*
 * Holds, in immutable form, the booster type that a buy-booster popup is opened for.
 */
namespace Briletec
{
	public class BuyBoosterPopupProperties : IPopupProperties
	{
        public readonly BoosterType BoosterType;

        public BuyBoosterPopupProperties(BoosterType boosterType)
        {
            BoosterType = boosterType;
        }
	}
}
