/*
 * Kinds of collectable, where SEAGULL is 0 and the default value.
 */
namespace Briletec
{
	public enum CollectablesType
	{
		SEAGULL,
		VIDEO_BOTTLE,
	}
}
