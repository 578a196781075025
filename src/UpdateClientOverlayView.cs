/*
 * Overlay asking the player to update the client; its only action sends the player to the store
 * page through the social service.
 */
using Zenject;
using UnityEngine.UI;

namespace Briletec
{
	public class UpdateClientOverlayView : OverlayView
	{
		[Inject] private SocialService socialService;   

		public Button GoToStoreButton;

		public UpdateClientOverlayView()
		{
		}

		void Awake()
		{
			viewName = OverlayNameEnum.UpdateClientOverlay.ToString();

			GoToStoreButton.onClick.AddListener(GoToStore);
		}

	    public void GoToStore()
	    {
            socialService.OpenStorePage();
	    }
	}
}
