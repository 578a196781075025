/*
 * Shows a one-button alert popup. SetProperties casts the passed properties to
 * AlertPopupProperties and fills the title, copy and OK label. Closing by either the close button
 * or the OK button runs the optional OK callback.
 */
using Zenject;
using UnityEngine.UI;
using TMPro;
using System;

namespace Briletec
{
    public class AlertPopupProperties : IPopupProperties
    {
        public readonly string Title;
        public readonly string Copy;
        public readonly string OkButtonText;
        public readonly Action OkButtonAction;

        /// <summary>
        /// Only title and copy are required; a null OK text makes the view fall back to the
        /// localized default.
        /// </summary>
        public AlertPopupProperties(string title, string copy, Action okButtonAction = null, string okButtonText = null)
        {
            Title = title;
            Copy = copy;
            OkButtonAction = okButtonAction;
            OkButtonText = okButtonText;
        }
    }
    
    public class AlertPopupView : PopupView
	{
		public Button CloseButton;
		public Button OkButton;
		public TextMeshProUGUI TitleText;
		public TextMeshProUGUI CopyText;
		public TextMeshProUGUI OkButtonText;

	    AlertPopupProperties popupProperties;

	    public AlertPopupView()
		{
		}

        void Awake()
		{
			viewName = PopupNameEnum.AlertPopup.ToString();

            // Both buttons route to Close, so the OK action also runs when the close button is
            // used.
            CloseButton.onClick.AddListener(Close);
            OkButton.onClick.AddListener(Close);
		}

        public override void SetProperties(IPopupProperties properties)
        {
	        // Direct cast: any other properties type throws InvalidCastException.
	        popupProperties = (AlertPopupProperties) properties;

			TitleText.text = popupProperties.Title;
			CopyText.text = popupProperties.Copy;
            OkButtonText.text = popupProperties.OkButtonText ?? L10N.GetTextId("Common_Ok");
        }

	    public override void Close()
	    {
		    base.Close();

            // Close reads popupProperties, so SetProperties must run before the popup can close;
            // the callback runs after the base close.
            popupProperties.OkButtonAction.NullSafeInvoke();
	    }
	}
}
