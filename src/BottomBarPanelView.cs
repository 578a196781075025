/*
 * Main navigation bar: each tab button fires an open-screen signal for its screen, and the bar
 * highlights the tab that matches the active screen. On enable it listens to the same open-screen
 * signal and immediately applies the screen currently active in the UI model. That keeps the bar
 * correct even when it appears after navigation. The map tab and a back button share a slot: the
 * map screen shows the map tab, and every other screen shows the back button instead.
 */
using System;
using System.Collections.Generic;
using Zenject;
using UnityEngine;
using UnityEngine.UI;

namespace Briletec
{
	public class BottomBarPanelView : PanelView
	{
		public GameObject BackButtonContainer;
		public Button BackButton;
		public TabButton MapButton;
		public TabButton TimedQuestsButton;
		public TabButton TackleBoxButton;
		public TabButton AquariumButton;
		public TabButton ShipyardButton;
		public TabButton ShopButton;
        [Inject] private BackButtonSignal backButtonSignal;

		/// <summary>
		/// Tabs registered through AddButton; the list is used to clear every highlight before one
		/// tab is selected.
		/// </summary>
		private List<TabButton> buttonList = new List<TabButton>();

		public BottomBarPanelView()
		{
		}

		void Awake()
		{
			viewName = PanelNameEnum.BottomBarPanel.ToString();

			BackButton.onClick.AddListener(backButtonSignal.Fire);

			AddButton(MapButton, () => openScreenSignal.Fire(new OpenScreenSignal.Parameter(ScreenNameEnum.MapScreen, null)));
			AddButton(TimedQuestsButton, () => openScreenSignal.Fire(new OpenScreenSignal.Parameter(ScreenNameEnum.TimedQuestScreen, null)));
			AddButton(TackleBoxButton, () => openScreenSignal.Fire(new OpenScreenSignal.Parameter(ScreenNameEnum.TackleBoxScreen, null)));
			AddButton(AquariumButton, () => openScreenSignal.Fire(new OpenScreenSignal.Parameter(ScreenNameEnum.AquariumScreen, null)));
			AddButton(ShipyardButton, () => openScreenSignal.Fire(new OpenScreenSignal.Parameter(ScreenNameEnum.ShipyardScreen, null)));
            // Only the shop tab passes screen properties, marking main navigation as the source of
            // the shop visit.
            AddButton(ShopButton, () => openScreenSignal.Fire(new OpenScreenSignal.Parameter(ScreenNameEnum.ShopScreen, new ShopScreenProperties(ShopSource.MAIN_NAVIGATION))));
		}

		public override void EnableView()
		{
			openScreenSignal.Listen(OnOpenScreen);

			// Parses the active screen's view name back into ScreenNameEnum; Enum.Parse throws if
			// that name is not a member of the enum.
			var activeScreenId = (ScreenNameEnum)Enum.Parse(typeof(ScreenNameEnum), uiModel.ActiveScreen.ViewName);
			// Reuses the signal handler with null properties, because OnOpenScreen reads only the
			// screen name.
			OnOpenScreen(new OpenScreenSignal.Parameter(activeScreenId, null));
		}

		protected override void DisableView()
		{
			openScreenSignal.Unlisten(OnOpenScreen);
		}

		private void EnableBackbutton()
		{
			BackButtonContainer.gameObject.SetActive(true);
			// The back button takes the map tab's place in the bar.
			MapButton.gameObject.SetActive(false);
		}

		private void DisableBackbutton()
		{
			BackButtonContainer.gameObject.SetActive(false);
			MapButton.gameObject.SetActive(true);
		}

		private void OnOpenScreen(OpenScreenSignal.Parameter parameter)
		{ 
			// Example: opening ShopScreen shows the back button and highlights only the shop tab,
			// while a screen with no tab, such as the popup screen, shows the back button with no
			// tab highlighted.
			switch (parameter.ScreenNameEnum)
			{
				case ScreenNameEnum.MapScreen:
					DisableBackbutton();
					SelectButton(MapButton);
					break;
				case ScreenNameEnum.TimedQuestScreen:
					EnableBackbutton();
					SelectButton(TimedQuestsButton);
					break;
				case ScreenNameEnum.TackleBoxScreen:
					EnableBackbutton();
					SelectButton(TackleBoxButton);
					break;
				case ScreenNameEnum.AquariumScreen:
					EnableBackbutton();
					SelectButton(AquariumButton);
					break;
				case ScreenNameEnum.ShipyardScreen:
					EnableBackbutton();
					SelectButton(ShipyardButton);
					break;
				case ScreenNameEnum.ShopScreen:
					EnableBackbutton();
					SelectButton(ShopButton);
					break;
				// enable backbutton if no tabs selected
			    default:
					EnableBackbutton();
					DeSelectAllButton();
					break;
			}
		}

		private void AddButton(TabButton button, UnityEngine.Events.UnityAction action)
		{
			buttonList.Add(button);
			button.onClick.AddListener(action);
		}

		private void DeSelectAllButton()
		{ 
			buttonList.ForEach(b => b.SetTabSelected(false));
		}

		private void SelectButton(TabButton button)
		{
			// Clearing all tabs first keeps at most one tab highlighted.
			DeSelectAllButton();
			button.SetTabSelected(true);
		}
	}
}
