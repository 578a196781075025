/*
 * Shows the level just reached with the icon of that level's reward gacha box and a win sound; its
 * button closes the popup and fires the signal to open that same box.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
    public class LevelUpPopupView : PopupView
    {
        public TextMeshProUGUI NewLevelText;
        public Image RewardIcon;
        public Button GetRewardButton;
        
        [Inject]
        private PlayerService playerService;

        [Inject]
        private OpenGachaBoxSignal openGachaBoxSignal;

        private LevelUpPopupProperties levelUpPopupProperties;

        private void Awake()
        {
            viewName = PopupNameEnum.LevelUpPopup.ToString();
            CloseOnTapOnBackground = false;
            GetRewardButton.onClick.AddListener(OnGetRewardButton);
        }

        public override void SetProperties(IPopupProperties properties)
        {
            levelUpPopupProperties = (LevelUpPopupProperties) properties;
            NewLevelText.text = levelUpPopupProperties.NewLevel.ToString();
            // The reward box comes from the player level definition for NewLevel, the same lookup
            // OnGetRewardButton repeats.
            RewardIcon.sprite = iconFactory.CreateGachaBoxIcon(playerService.GetPlayerLevelDefinition(levelUpPopupProperties.NewLevel).RewardGachaBox);
            soundService.PlaySfx(SoundId.GP_Win);
        }

        private void OnGetRewardButton()
        {
            // Close runs before the box-opening signal fires.
            Close();
            openGachaBoxSignal.Fire(new OpenGachaBoxSignal.Parameter(playerService.GetPlayerLevelDefinition(levelUpPopupProperties.NewLevel).RewardGachaBox));
        }
	}
}
