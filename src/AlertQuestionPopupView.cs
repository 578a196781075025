/*
 * Shows a yes/no question popup. SetProperties takes AlertQuestionPopupProperties, resets the yes
 * flag and fills the title, copy and both button labels, falling back to localized Yes/No.
 * Pressing Yes sets the flag and invokes the yes callback without closing the popup itself. No and
 * the close button both call Close.
 */
using Zenject;
using UnityEngine.UI;
using TMPro;
using System;

namespace Briletec
{
    public class AlertQuestionPopupProperties : IPopupProperties
    {
        public readonly string Title;
        public readonly string Copy;
        public readonly Action YesButtonAction;
        public readonly Action NoButtonAction;
        public readonly string YesButtonText;
        public readonly string NoButtonText;

        public AlertQuestionPopupProperties(string title, string copy, Action yesButtonAction = null, Action noButtonAction = null, string yesButtonText = null, string noButtonText = null)
        {
            Title = title;
            Copy = copy;
            YesButtonAction = yesButtonAction;
            NoButtonAction = noButtonAction;
            YesButtonText = yesButtonText;
            NoButtonText = noButtonText;
        }
    }
    
    public class AlertQuestionPopupView : PopupView
	{
		public Button YesButton;
		public Button NoButton;
		public Button CloseButton;
		public TextMeshProUGUI TitleText;
		public TextMeshProUGUI CopyText;
        public TextMeshProUGUI YesButtonText;
        public TextMeshProUGUI NoButtonText;

        AlertQuestionPopupProperties popupProperties;
        /// <summary>
        /// Set by the yes button and cleared by SetProperties; Close reads it to decide whether to
        /// run the no callback.
        /// </summary>
        bool yesChosen;

	    public AlertQuestionPopupView()
		{
		}

        void Awake()
		{
			viewName = PopupNameEnum.AlertQuestionPopup.ToString();

            YesButton.onClick.AddListener(OnYesButton);
            NoButton.onClick.AddListener(OnNoButton);
            // The close button counts as answering No.
            CloseButton.onClick.AddListener(OnNoButton);
		}

        private void OnYesButton()
        {
            // Yes does not call Close here, so the popup stays open unless other code closes it,
            // and any later Close skips the no callback.
            yesChosen = true;
            popupProperties.YesButtonAction.NullSafeInvoke();
        }

        private void OnNoButton()
        {
            Close();
        }

        public override void SetProperties(IPopupProperties properties)
        {
            // Direct cast: a properties object of another type throws InvalidCastException.
            popupProperties = (AlertQuestionPopupProperties)properties;
            // Reset here so a reused popup instance does not carry an earlier Yes answer into a
            // new question.
            yesChosen = false;

			TitleText.text = popupProperties.Title;
			CopyText.text = popupProperties.Copy;
            YesButtonText.text = popupProperties.YesButtonText ?? L10N.GetTextId("Common_Yes");
            NoButtonText.text = popupProperties.NoButtonText ?? L10N.GetTextId("Common_No");
        }

        public override void Close()
	    {
		    base.Close();

            // NoButtonAction runs on Close unless Yes was chosen for these properties.
            if (!yesChosen)
                popupProperties.NoButtonAction.NullSafeInvoke();
	    }
	}
}
