/*
 * Checks PopupLayerController with popup prefabs placed under a PopupLayer GameObject, and the
 * controller injected after them. Firing OpenPopupSignal shows the view and fills it from the
 * given properties, and UIModel.ActivePopups counts it until a button closes it. The second test
 * reopens the same popup and checks that the view shows the current settings state on each
 * opening.
 */
using Briletec.Start;
using TMPro;
using UnityEngine;
using Xunit;

namespace Briletec.Tests
{
    public class UITests : GameTest
    {
        [Fact]
        public void PopupControllerOpensAHeldPopupWithItsPropertiesAndCountsIt()
        {
            // The popup layer as the scene holds it: an alert popup with its buttons and texts.
            GameObject layer = new GameObject("PopupLayer");
            AlertPopupView view = Prefab<AlertPopupView>(layer);
            GameObject popup = view.gameObject;
            Game.SceneContainer.Inject(layer.AddComponent<PopupLayerController>());
            // The prefab view is inactive until a signal opens it.
            Assert.False(popup.activeSelf);

            bool okPressed = false;
            // The OK callback in the properties runs when the view's OK button is pressed. The
            // press also hides the popup and brings the count back to 0.
            Get<OpenPopupSignal>().Fire(new OpenPopupSignal.Parameter(PopupNameEnum.AlertPopup,
                new AlertPopupProperties("Title", "Copy", () => okPressed = true)));

            Assert.True(popup.activeSelf);
            Assert.Equal("Copy", view.CopyText.text);
            Assert.Equal(1, Get<UIModel>().ActivePopups);

            view.OkButton.onClick.Invoke();
            Assert.True(okPressed);
            Assert.False(popup.activeSelf);
            Assert.Equal(0, Get<UIModel>().ActivePopups);
        }

        [Fact]
        public void APopupOpenedAgainAfterClosingRefreshesItsProperties()
        {
            GameObject layer = new GameObject("PopupLayer");
            SettingsPopupView settings = Prefab<SettingsPopupView>(layer);
            Game.SceneContainer.Inject(layer.AddComponent<PopupLayerController>());
            // The same Parameter object is fired twice.
            OpenPopupSignal.Parameter open = new OpenPopupSignal.Parameter(PopupNameEnum.SettingsPopup);

            Get<OpenPopupSignal>().Fire(open);
            Assert.Equal(L10N.GetTextId("SettingsPopup_Music_On"), settings.MusicButton.GetComponentInChildren<TextMeshProUGUI>().text);
            settings.CloseButton.onClick.Invoke();
            Get<SoundService>().ToggleMuteMusic();
            // The reopened popup shows Music Off after the mute, so its texts are refreshed on
            // each opening, and it is counted once again after the close.
            Get<OpenPopupSignal>().Fire(open);

            Assert.True(settings.gameObject.activeSelf);
            Assert.Equal(L10N.GetTextId("SettingsPopup_Music_Off"), settings.MusicButton.GetComponentInChildren<TextMeshProUGUI>().text);
            Assert.Equal(1, Get<UIModel>().ActivePopups);
            Assert.Empty(EngineLoop.Exceptions);
        }
    }
}
