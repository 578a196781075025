/*
 * Three cast result grades, where OK is 0 and the default.
 */
namespace Briletec
{
	public enum CastResult
	{
		OK,
		GOOD,
		PERFECT
	}
}
