/*
 * Carries the PlayFab id of the player whose profile the popup loads.
 */
namespace Briletec
{
	public class OtherPlayerPopupProperties : IPopupProperties
	{
        public readonly string PlayFabId;

		public OtherPlayerPopupProperties(string playFabId)
		{
		    PlayFabId = playFabId;
		}
	}
}
