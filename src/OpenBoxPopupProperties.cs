/*
 * Carries the gacha box whose cards the open-box popup reveals one by one.
 */
using UnityEngine.Purchasing;

namespace Briletec
{
	public class OpenBoxPopupProperties : IPopupProperties
	{
	    public readonly GachaBoxVO GachaBoxVO;

	    public OpenBoxPopupProperties(GachaBoxVO gachaBoxVO)
	    {
	        this.GachaBoxVO = gachaBoxVO;
	    }
	}
}
