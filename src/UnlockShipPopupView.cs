/*
 * A ship unlock popup. SetProperties plays the ship sound and shows the icon for the ship id
 * carried in UnlockShipPopupProperties, and the close button wired in Awake closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using Briletec;
using Zenject;

namespace Briletec
{
	public class UnlockShipPopupProperties : IPopupProperties
	{
		public readonly int ShipId;
		
		public UnlockShipPopupProperties(int shipId)
		{
			ShipId = shipId;
		}
	}

	public class UnlockShipPopupView : PopupView
	{
		public Button CloseButton;
		public Image ShipImage;

		void Awake()
		{
			viewName = PopupNameEnum.UnlockShipPopup.ToString();
			CloseButton.onClick.AddListener (Close);
		}
		
		public override void SetProperties (IPopupProperties properties)
		{
			soundService.PlaySfx (SoundId.GP_ShipSound);
			// Any other non-null properties type makes this cast throw.
			UnlockShipPopupProperties shipPopupProperties = (UnlockShipPopupProperties)properties;
			ShipImage.sprite = iconFactory.CreateShipIcon (shipPopupProperties.ShipId);
		}
	}
}
