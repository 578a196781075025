/*
 * Carries the level just reached, which the level-up popup shows and rewards.
 */
namespace Briletec
{
	public class LevelUpPopupProperties : IPopupProperties
	{
		public int NewLevel;

		public LevelUpPopupProperties(int newLevel)
		{
		    this.NewLevel = newLevel;
		}
	}
}
