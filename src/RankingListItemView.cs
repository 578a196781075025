using PlayFab.ClientModels;
using TMPro;
using UnityEngine.EventSystems;
using Zenject;

namespace Briletec
{
    /// <summary>
    /// One row of a leaderboard; a tap opens that player's profile.
    /// </summary>
    public class RankingListItemView : UIView, IPointerClickHandler
    {
        public TextMeshProUGUI RankText;
        public AvatarImage AvatarImage;
        public TextMeshProUGUI NameText;
        public TextMeshProUGUI ScoreText;

        [Inject]
        private PlayFabService playFabService;

        private string playFabId;

        /// <summary>
        /// PlayFab positions start at 0, so the rank shown is one higher. A player without a
        /// display name gets the guest name, as in the profile popup.
        /// </summary>
        public void SetProperties(PlayerLeaderboardEntry entry)
        {
            playFabId = entry.PlayFabId;

            RankText.text = L10N.FormatNumber(entry.Position + 1);
            AvatarImage.AvatarUrl = entry.Profile.AvatarUrl;
            NameText.text = string.IsNullOrEmpty(entry.DisplayName) ? playFabService.GetGuestName(entry.PlayFabId) : entry.DisplayName;
            ScoreText.text = L10N.FormatNumber(entry.StatValue);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            soundService.PlaySfx(SoundId.UI_Generic);
            openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.OtherPlayerPopup, new OtherPlayerPopupProperties(playFabId)));
        }
    }
}
