/*
 * Outcome of a catch fight: success or one of two failure reasons.
 */
namespace Briletec
{
	public enum CatchFightResult
	{
		Success,
		ToFarAway,
		LineTensionToHigh
	}
}
