/*
 * Shows a bottom bar holding only a back button, which fires the shared back-button signal when
 * pressed.
 */
using Zenject;
using UnityEngine.UI;

namespace Briletec
{
	public class BottomBarBackPanelView : PanelView
	{
		public Button BackButton;

		[Inject] private BackButtonSignal backButtonSignal;

		public BottomBarBackPanelView()
		{
		}

		void Awake()
		{
			viewName = PanelNameEnum.BottomBarBackPanel.ToString();
			
			BackButton.onClick.AddListener(backButtonSignal.Fire);
		}
	}
}
