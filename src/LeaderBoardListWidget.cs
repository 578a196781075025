using PlayFab.ClientModels;
using UnityEngine;
using Zenject;

namespace Briletec
{
    /// <summary>
    /// Loads one leaderboard from PlayFab and lists it: the top three, a points row when the
    /// player's neighbourhood does not follow them directly, then the players around the player.
    /// </summary>
    public class LeaderBoardListWidget : UIView
    {
        public GameObject ListContainer;
        public LayerLoadingWidget LayerLoadingWidget;

        [Inject]
        private PlayFabLeaderboardService playFabLeaderboardService;

        [Inject]
        private LeaderboardService leaderboardService;

        [Inject]
        private PlayFabService playFabService;

        private LeaderboardId leaderboardId;
        private string rowPrefabName;
        private string rowPointsPrefabName;

        void Awake()
        {
            LayerLoadingWidget.OnRetry += LoadLeaderboard;
        }

        public void SetProperties(LeaderboardId leaderboardId, string rowPrefabName, string rowPointsPrefabName)
        {
            this.leaderboardId = leaderboardId;
            this.rowPrefabName = rowPrefabName;
            this.rowPointsPrefabName = rowPointsPrefabName;

            // A player still under the guest name is asked once a session for a name of their own.
            if (!playFabLeaderboardService.AskedForNameChangeThisSession && playFabService.IsLoggedIn && string.IsNullOrEmpty(playFabService.AccountInfo.TitleInfo.DisplayName))
            {
                playFabLeaderboardService.AskedForNameChangeThisSession = true;
                openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.ChangeNameAskPopup, new ChangeNameAskPopupProperties(null, null)));
            }

            LoadLeaderboard();
        }

        /// <summary>
        /// Unsubscribes in case the list is hidden before the leaderboard arrives.
        /// </summary>
        protected override void DisableView()
        {
            playFabLeaderboardService.LeaderbardLoaded -= OnLeaderbardLoaded;
        }

        /// <summary>
        /// The local best score goes with the request, so the service can push a score the server
        /// missed. The handler is added before the request, as a cached board or a failure answers
        /// at once, and removed first, so a second call before the answer does not add it twice.
        /// </summary>
        private void LoadLeaderboard()
        {
            objectPool.ReturnAllPooledClildren(ListContainer);
            LayerLoadingWidget.ShowLoading();

            playFabLeaderboardService.LeaderbardLoaded -= OnLeaderbardLoaded;
            playFabLeaderboardService.LeaderbardLoaded += OnLeaderbardLoaded;
            playFabLeaderboardService.LoadLeaderboard(leaderboardId, leaderboardService.GetCurrentScoreForLeaderboard(leaderboardId));
        }

        private void OnLeaderbardLoaded(bool success, PlayFabLeaderboardVO leaderboardVO)
        {
            playFabLeaderboardService.LeaderbardLoaded -= OnLeaderbardLoaded;

            if (!success)
            {
                LayerLoadingWidget.ShowLoadingFailed();
                return;
            }

            LayerLoadingWidget.Hide();

            foreach (var entry in leaderboardVO.Top3Entries)
            {
                AddRow(entry);
            }

            if (leaderboardVO.IsTop3Split)
            {
                GameObject pointsRow = objectPool.GetPooledObject("ui", rowPointsPrefabName);
                pointsRow.transform.SetParent(ListContainer.transform, false);
            }

            foreach (var entry in leaderboardVO.MainEntries)
            {
                AddRow(entry);
            }
        }

        private void AddRow(PlayerLeaderboardEntry entry)
        {
            GameObject row = objectPool.GetPooledObject("ui", rowPrefabName);
            row.transform.SetParent(ListContainer.transform, false);
            row.GetComponent<RankingListItemView>().SetProperties(entry);
        }
    }
}
