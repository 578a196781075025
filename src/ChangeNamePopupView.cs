/*
 * Popup for editing the player's display name, which goes through PlayFabService and waits for its
 * UpdateDisplayNameResult event. SetProperties puts the current name in the field, subscribes to
 * the result event and enables input, and DisableView removes that subscription. Submitting an
 * unchanged name, by Enter or by OK, cancels the update and closes the popup. A changed name turns
 * on the click blocker and locks the field until the result arrives. On success the popup closes;
 * on any error the field goes back to the initial name and an alert opens.
 */
using TMPro;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
    public class ChangeNamePopupView : PopupView
    {
        public Button OkButton;
        public TMP_InputField PlayerNameInput;
        
        [Inject] private PlayFabService playFabService;
        [Inject] private SaveGameModel saveGameModel;
        [Inject] private EnableClickBlockerSignal enableClickBlockerSignal;

        
        private string initialName;


        private void Awake()
        {
            viewName = PopupNameEnum.ChangeNamePopup.ToString();
            // Tapping the background does not close this popup. It closes only through OK, submit
            // or a successful result.
            CloseOnTapOnBackground = false;

            OkButton.onClick.AddListener(OnOkButton);
            PlayerNameInput.onSubmit.AddListener(OnEndEditPlayerName);
        }

        public override void SetProperties(IPopupProperties properties)
        {
            initialName = playFabService.GetPlayerName(saveGameModel.ActiveSaveGame.DisplayName);
            PlayerNameInput.text = initialName;
            
            // Each SetProperties call adds one handler, and DisableView removes one. The two must
            // stay paired, or a single result would be handled more than once.
            playFabService.UpdateDisplayNameResult += OnUpdateDisplayNameResult;
            
            EnableInput();
        }

        protected override void DisableView()
        {
            playFabService.UpdateDisplayNameResult -= OnUpdateDisplayNameResult;
        }

        /// <summary>
        /// Handles Enter on the field with the same unchanged-name check as OnOkButton.
        /// </summary>
        private void OnEndEditPlayerName(string newName)
        {
            if (newName != initialName)
            {
                UpdateDisplayName(newName);
            }
            else
            {
                Close();
                playFabService.CancelUpdateUserTitleDisplayName(newName);
            }
        }

        private void UpdateDisplayName(string newName)
        {
            // Turns on the click blocker before the request is sent. OnUpdateDisplayNameResult
            // turns it off again whatever the result.
            enableClickBlockerSignal.Fire(new EnableClickBlockerSignal.ClickBlockerProperties(true, 0.5f, true));
            DisableInput();
            playFabService.UpdateUserTitleDisplayName(newName, false);
        }

        private void OnUpdateDisplayNameResult(PlayFab.PlayFabErrorCode playFabErrorCode, string displayName)
        {
            enableClickBlockerSignal.Fire(new EnableClickBlockerSignal.ClickBlockerProperties(false, 0, false));
            
            switch (playFabErrorCode)
            {
                case PlayFab.PlayFabErrorCode.Success: 
                    Close();
                    break;
                case PlayFab.PlayFabErrorCode.NameNotAvailable:
                    // Puts the name from before the edit back in the field. EnableInput is passed
                    // to the alert, so the field stays locked until that callback runs.
                    PlayerNameInput.text = initialName;
                    openPopupSignal.Fire(new OpenPopupSignal.Parameter(
                        PopupNameEnum.AlertPopup,
                        new AlertPopupProperties(
                            L10N.GetTextId("Common_Error"), 
                            L10N.GetTextId("Error_UsernameNotAvailable"), 
                            EnableInput)));
                    break;
                // For any other error code, the alert message is the enum name of the code instead
                // of a localized text.
                default:
                    PlayerNameInput.text = initialName;
                    openPopupSignal.Fire(new OpenPopupSignal.Parameter(
                        PopupNameEnum.AlertPopup,
                        new AlertPopupProperties(
                            L10N.GetTextId("Common_Error"),
                            playFabErrorCode.ToString(),
                            EnableInput)));
                    break;
            }
        }

        private void DisableInput()
        {
            // The field loses focus before it is made non-interactable. EnableInput does the
            // reverse so that the field can take focus again.
            PlayerNameInput.DeactivateInputField();
            PlayerNameInput.interactable = false;
        }

        private void EnableInput()
        {
            PlayerNameInput.interactable = true;
            PlayerNameInput.ActivateInputField();
        }

        private void OnOkButton()
        {
            if (PlayerNameInput.text != initialName)
            {
                UpdateDisplayName(PlayerNameInput.text);
            }
            else
            {
                playFabService.CancelUpdateUserTitleDisplayName(PlayerNameInput.text);
                Close();
            }
        }
    }
}
