/*
 * Sets the PlayFab title id synchronously so later PlayFab calls use it.
 */
using PlayFab;

namespace Briletec
{
	public class InitEnvironmentStep : AStep
	{
		public InitEnvironmentStep ()
		{
		}

		protected override void Execute()
		{
			this.InitReleaseSettings ();
		}

		private void InitReleaseSettings()
		{
			PlayFabSettings.TitleId = "YOUR_TITLE_ID";
		}
	}
}
