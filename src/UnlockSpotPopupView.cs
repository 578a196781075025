/*
 * A spot unlock popup. SetProperties plays the ship sound, picks the island illustration by the
 * spot's environment category and fills the unlock text with the spot's name. The close button
 * wired in Awake closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using Briletec;
using TMPro;
using Zenject;

namespace Briletec
{
	public class UnlockSpotPopupProperties : IPopupProperties
	{
		public readonly SpotVO SpotVO;

		public UnlockSpotPopupProperties(SpotVO spotVO)
		{
			SpotVO = spotVO;
		}
	}
	
	public class UnlockSpotPopupView : PopupView
	{
		public Button CloseButton;
		public Image IslandImage;
		public TextMeshProUGUI UnlockText;
		
		void Awake()
		{
			viewName = PopupNameEnum.UnlockSpotPopup.ToString();
			CloseButton.onClick.AddListener (Close);
		}
		
		public override void SetProperties (IPopupProperties properties)
		{
			soundService.PlaySfx (SoundId.GP_ShipSound);
			UnlockSpotPopupProperties unlockSpotPopupProperties = (UnlockSpotPopupProperties)properties;
			// The sprite name is the prefix followed by the environment category's string form.
			IslandImage.sprite = iconFactory.CreateGenericIcon ("Illustration_Island_" + unlockSpotPopupProperties.SpotVO.Definition.EnvironmentCategory);
			UnlockText.text = L10N.GetTextId ("UnlockSpotPopup_UnlockText", stringFactory.GetSpotName(unlockSpotPopupProperties.SpotVO.Definition.Id));
		}
	}
}
