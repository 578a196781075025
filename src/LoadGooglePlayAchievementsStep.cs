/*
 * Asks the Google Play achievement service to load achievements; the step ends as soon as
 * LoadAchievements returns.
 */
using Zenject;

namespace Briletec
{
	public class LoadGooglePlayAchievementsStep : AStep
	{
		[Inject]
		private GooglePlayAchievementService googlePlayAchievementService;

		public LoadGooglePlayAchievementsStep()
		{
		}


		protected override void Execute()
		{
			this.googlePlayAchievementService.LoadAchievements ();
		}
	}
}
