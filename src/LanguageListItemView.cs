/*
 * One row of the language list. It shows a language's name and uses a green button for the current
 * language and a blue one for the others. A tap on any other language opens a confirmation alert,
 * and confirming calls ApplicationService to change the language and restart.
 */
using TMPro;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
    public class LanguageListItemView : UIView
    {
        public Image ButtonImage;
        public Button SelectButton;
        public TextMeshProUGUI LanguageText;

        [Inject] private ApplicationService applicationService;

        private string language;


        private void Awake()
        {
            SelectButton.onClick.AddListener(OnSelectLanguage);
        }

        private void OnSelectLanguage()
        {
            // Tapping the language that is already active does nothing.
            if (language == L10N.CurrentLanguage)
            {
                return;
            }
            openPopupSignal.Fire(new OpenPopupSignal.Parameter(
                PopupNameEnum.AlertQuestionPopup,
                new AlertQuestionPopupProperties(
                    L10N.GetTextId("Common_Attention"),
                    L10N.GetTextId("ChangeLanguagePopup_ChangeLanguage", L10N.GetLanguageName(language)),
                    ChangeLangauge)));
        }

        private void ChangeLangauge()
        {
            applicationService.ChangeLanguageAndRestart(language);
        }

        /// <summary>
        /// Must be called before the row is tapped, because OnSelectLanguage and ChangeLangauge use
        /// the stored language.
        /// </summary>
        public void SetProperties(string language)
        {
            this.language = language;
            LanguageText.text = L10N.GetLanguageName(language);

            ButtonImage.sprite = iconFactory.CreateGenericIcon(language == L10N.CurrentLanguage ? "Button_Square_Green" : "Button_Square_Blue");
        }
    }
}
