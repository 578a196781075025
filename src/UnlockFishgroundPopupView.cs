/*
 * A fishground unlock popup that only plays its sound when shown. Its close button closes it, and
 * its properties class carries no data, so SetProperties ignores its argument.
 */
using UnityEngine;
using UnityEngine.UI;
using Briletec;
using Zenject;

namespace Briletec
{
	public class UnlockFishgroundPopupProperties : IPopupProperties
	{
		public UnlockFishgroundPopupProperties()
		{
		}
	}

	public class UnlockFishgroundPopupView : PopupView
	{
		public Button CloseButton;
		
		void Awake()
		{
			viewName = PopupNameEnum.UnlockFishgroundPopup.ToString();
			CloseButton.onClick.AddListener (Close);
		}
		
		public override void SetProperties (IPopupProperties properties)
		{
			soundService.PlaySfx (SoundId.GP_FishgroundClick);
		}
	}
}
