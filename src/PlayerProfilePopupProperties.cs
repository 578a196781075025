/*
 * Selects which tab the player profile popup opens on.
 */
using PlayFab.ClientModels;
using UnityEngine;

namespace Briletec {
	public class PlayerProfilePopupProperties : IPopupProperties {

		public readonly StartScreenEnum StartScreen;

		/// <summary>
		/// Each value matches one tab button in PlayerProfilePopupView.SetProperties.
		/// </summary>
		public enum StartScreenEnum {
			Profile,
			Ranking,
			Achivements
		}

		public PlayerProfilePopupProperties(StartScreenEnum startScreen) {
			StartScreen = startScreen;
		}
	}
}
