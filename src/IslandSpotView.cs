/*
 * Represents one island spot on the world map. It builds the spot's effect and UI prefabs,
 * initialises each child IslandFishgroundView, and overlays lock or completion art according to
 * the spot's state. Init must run before RefreshView, because it fills spotVO and the fishground
 * list. After Init, spot and quest update signals trigger a refresh when they concern this spot
 * and the view is active. RefreshView also refreshes each child fishground, and a tap fires a
 * signal to open the spot detail popup.
 */
namespace Briletec
{
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using Zenject;

    public class IslandSpotView : MonoBehaviour, ITouchableObject
    {
        public int SpotId;

        [Inject] private PrefabFactory prefabFactory;
        [Inject] private OpenSpotDetailPopupSignal openSpotDetailPopupSignal;
        [Inject] private SpotQuestUpdatedSignal questUpdatedSignal;
        [Inject] private SpotUpdatedSignal spotUpdatedSignal;
        [Inject] private SpotService spotService;
        [Inject] private QuestService questService;
        [Inject] private SoundService soundService;

        private GameObject lockView;
        private GameObject completeView;
        private SpotVO spotVO;
        private List<IslandFishgroundView> islandFishgroundViews;

        public void Init()
        {
            this.spotVO = this.spotService.GetSpot(this.SpotId);

            var fxViewPrefab = this.prefabFactory.Create("ui", "IslandFXPrefab");
            fxViewPrefab.transform.SetParent(this.transform, false);

            var mainGameObject = prefabFactory.Create("ui", "IslandUI");
            mainGameObject.transform.SetParent(this.gameObject.transform, false);
            var islandUIView = mainGameObject.GetComponentInChildren<IslandUIView>();
            islandUIView.SetProperties(this.spotVO);

            // Collected once in Init, so only fishground views present at that time are refreshed.
            this.islandFishgroundViews = GetComponentsInChildren<IslandFishgroundView>().ToList();
            foreach (var islandFishgroundView in this.islandFishgroundViews)
            {
                islandFishgroundView.Init();
            }

            // Both listeners are removed in OnDestroy.
            this.spotUpdatedSignal.Listen(this.OnSpotUpdated);
            this.questUpdatedSignal.Listen(this.OnQuestUpdated);
        }

        public void RefreshView()
        {
            if (this.spotVO == null)
            {
                return;
            }

            if (this.spotVO.IsUnlocked == false)
            {
                // The lock prefab is created once and kept until the spot is unlocked.
                if (this.lockView == null)
                {
                    this.lockView = this.prefabFactory.Create("ui", "IslandLockPrefab");
                    this.lockView.transform.SetParent(this.transform, false);
                }
            }
            else
            {
                // Once the spot is unlocked, the lock overlay is destroyed and the reference
                // cleared so it is not destroyed twice.
                if (this.lockView != null)
                {
                    GameObject.Destroy(this.lockView);
                    this.lockView = null;
                }

                if (this.completeView == null)
                {
                    var quests = this.questService.GetQuestListForSpot(this.spotVO);
                    // The done overlay appears only when the quest completion rate is at least 1,
                    // no quest reward waits to be collected and the boss fish is caught. Once
                    // created, it is not removed here.
                    if (quests.GetCompleteionRate() >= 1 && quests.GetPendingQuestRewardCount() == 0 && this.spotVO.IsBossFishCaught() == true)
                    {
                        this.completeView = this.prefabFactory.Create("ui", "IslandDonePrefab");
                        this.completeView.transform.SetParent(this.transform, false);
                    }
                }
            }

            foreach (var islandFishgroundView in this.islandFishgroundViews)
            {
                islandFishgroundView.RefreshView();
            }
        }

        private void OnDestroy()
        {
            this.spotUpdatedSignal.Unlisten(this.OnSpotUpdated);
            this.questUpdatedSignal.Unlisten(this.OnQuestUpdated);
        }

        private void OnSpotUpdated(SpotVO updatedSpotVO)
        {
            // Inactive spots skip the refresh. WorldMapView.Show refreshes them when the map is
            // shown again.
            if (this.gameObject.activeInHierarchy == false) return;
            // The signal fires for any spot, so only updates with this spot's definition id
            // trigger a refresh.
            if (this.spotVO != null && updatedSpotVO.Definition.Id == this.spotVO.Definition.Id)
            {
                this.RefreshView();
            }
        }

        private void OnQuestUpdated(QuestVO questVO)
        {
            if (this.gameObject.activeInHierarchy == false) return;
            // Quest updates are matched to this spot by the quest's SpotId.
            if (this.spotVO != null && questVO.SpotId == this.spotVO.Definition.Id)
            {
                this.RefreshView();
            }
        }

        public void OnTouchTap()
        {
            this.soundService.PlaySfx(SoundId.UI_Generic);
            this.openSpotDetailPopupSignal.Fire(this.spotVO);
        }

        public void OnTouchDown()
        {
        }

        public void OnTouchUp()
        {
        }
    }
}
