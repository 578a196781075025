/*
 * Outcome of a rewarded video ad, reported through IAdService.OnAdResult.
 */
namespace Briletec
{
	public enum AdResult
	{
		Success,
		Failed
	}
}
