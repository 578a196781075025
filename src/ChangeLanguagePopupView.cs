/*
 * Language picker popup. In Awake it adds one pooled LanguageListItem under LanguageList for each
 * entry in L10N.AvailableLanguages and passes each item its language; SetProperties only sends an
 * open-screen tracking event.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
	public class ChangeLanguagePopupView : PopupView
	{
	    public Button CloseButton;
	    public GameObject LanguageList;

		[Inject] private TrackingService trackingService;

		private void Awake()
		{
			viewName = PopupNameEnum.ChangeLanguagePopup.ToString();

		    CloseButton.onClick.AddListener(Close);

		    // This loop runs in Awake, so the list is built once per popup instance, not each time
		    // the popup opens.
		    foreach (var availableLanguage in L10N.AvailableLanguages)
		    {
		        var go = objectPool.GetPooledObject("ui", "LanguageListItem");
		        go.transform.SetParent(LanguageList.transform, false);
		        var languageListItem = go.GetComponent<LanguageListItemView>();
		        languageListItem.SetProperties(availableLanguage);
		    }
		}

		public override void SetProperties(IPopupProperties properties)
		{
			trackingService.TrackOpenScreen(viewName);
		}
	}
}
