/*
 * Carries whether closing the summary restarts the level instead of leaving the spot.
 */
namespace Briletec
{
	public class LevelSummaryPopupProperties : IPopupProperties
	{
        public readonly bool RestartLevel;

		public LevelSummaryPopupProperties(bool restartLevel)
		{
		    RestartLevel = restartLevel;
		}
	}
}
