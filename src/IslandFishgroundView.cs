/*
 * Shows the state art and UI for one fishground of an island spot and reacts to taps on it. Init
 * reads the spot id from the parent IslandSpotView, looks up the spot and fishground data,
 * subscribes to the fishground's ValuesUpdated event and draws the first view. Later redraws come
 * from that event or from the parent spot calling RefreshView. The state visual under Container is
 * swapped through the object pool on each refresh, while the UI prefab is created once and kept.
 * Taps pick a sound and a popup, overlay or collect signal by state, behind a tutorial gate below
 * level 2.
 */
namespace Briletec
{
    using UnityEngine;
    using Zenject;

    public class IslandFishgroundView : MonoBehaviour, ITouchableObject
    {
        /// <summary>
        /// Parent of the pooled state prefab. All its pooled children are returned on each refresh.
        /// </summary>
        public GameObject Container;

        /// <summary>
        /// Looked up on the parent spot's data in Init.
        /// </summary>
        public int FishgroundId;

        [Inject] private PrefabFactory prefabFactory;
        [Inject] private ObjectPool objectPool;
        [Inject] private SpotService spotService;
        [Inject] private OpenPopupSignal openPopupSignal;
        [Inject] private FishgroundCollectShipSignal fishgroundCollectShipSignal;
        [Inject] private ShowOverlayTextSignal showOverlayTextSignal;
        [Inject] private SoundService soundService;
        [Inject] private PlayerService playerService;
        [Inject] private LessonService lessonService;

        private int spotId;
        private SpotVO spotVO;
        private FishgroundVO fishgroundVO;
        private string assetSuffix;
        private IslandFishgroundUIView islandFishgroundUIView;

        public void Init()
        {
            // Picks the asset variant by side. A view at positive local x uses the "Left" prefabs
            // and any other x uses "Right"; for example, x = 2.5 while fishing loads
            // "FishgroundFishing_Left".
            this.assetSuffix = (this.transform.localPosition.x > 0f) ? "Left" : "Right";
            // Needs an IslandSpotView on this object or a parent.
            this.spotId = this.GetComponentInParent<IslandSpotView>().SpotId;
            this.spotVO = this.spotService.GetSpot(this.spotId);
            this.fishgroundVO = this.spotVO.GetFishground(this.FishgroundId);
            // Removed again in OnDestroy.
            this.fishgroundVO.ValuesUpdated += this.OnFishgroundUpdated;
            this.RefreshView();
        }

        public void RefreshView()
        {
            // Returns early while fishgroundVO is unset, for example before Init has run.
            if (fishgroundVO == null)
            {
                return;
            }

            this.RefreshPrefab();
            this.RefreshUI();
        }

        private void OnDestroy()
        {
            this.fishgroundVO.ValuesUpdated -= this.OnFishgroundUpdated;
        }

        private void OnFishgroundUpdated(FishgroundVO fishgroundVO)
        {
            // Inactive views skip the update. WorldMapView.Show refreshes them again through
            // IslandSpotView.RefreshView.
            if (this.gameObject.activeInHierarchy == false) return;
            this.RefreshView();
        }

        private void RefreshUI()
        {
            // The UI is created at most once per view, and only after the spot is unlocked and the
            // fishground is no longer locked. Nothing here removes it later.
            if (this.islandFishgroundUIView == null && this.spotVO.IsUnlocked && this.fishgroundVO.FishgroundState != FishgroundStateEnum.LOCKED)
            {
                var gameObj = this.prefabFactory.Create("ui", "IslandFishgroundUI");
                gameObj.transform.SetParent(this.gameObject.transform, false);
                this.islandFishgroundUIView = gameObj.GetComponentInChildren<IslandFishgroundUIView>();
                this.islandFishgroundUIView.SetProperties(this.spotId, this.FishgroundId);
            }
        }

        private void RefreshPrefab()
        {
            // Returns the previous state's prefab to the pool before choosing a new one, so
            // Container holds one state visual.
            this.objectPool.ReturnAllPooledClildren(this.Container);

            GameObject inner = null;
            switch (this.fishgroundVO.FishgroundState)
            {

                case FishgroundStateEnum.LOCKED:
                    // A locked fishground on an unlocked spot whose unlock box has been collected
                    // uses the plain locked art. Otherwise it uses the locked-spot variant.
                    if (this.spotVO.IsUnlocked && this.spotVO.UnlockBoxCollected)
                    {
                        inner = this.objectPool.GetPooledObject("ui", "FishgroundLocked_" + this.assetSuffix);
                    }
                    else
                    {
                        inner = this.objectPool.GetPooledObject("ui", "FishgroundLockedLockedSpot_" + this.assetSuffix);
                    }
                    break;
                case FishgroundStateEnum.FREE:
                    inner = this.objectPool.GetPooledObject("ui", "FishgroundFreePrefab");
                    break;
                case FishgroundStateEnum.FISHING:
                // Fishing and reward collection share the same visual.
                case FishgroundStateEnum.COLLECT_REWARD:
                    inner = this.objectPool.GetPooledObject("ui", "FishgroundFishing_" + this.assetSuffix);
                    break;
                case FishgroundStateEnum.RECOVERING:
                    inner = this.objectPool.GetPooledObject("ui", "FishgroundRecovering_" + this.assetSuffix);
                    break;
            }

            // A state not listed above leaves Container empty.
            if (inner != null)
            {
                inner.transform.SetParent(this.Container.transform, false);
            }
        }

        public void OnTouchTap()
        {
            // Level 2 Tutorial - player should only be able to push the ship at fishground 1 (he is not able to see fishgrounds)
            if (this.playerService.IsBelowLevel2())
            {
                switch (this.lessonService.CurrentLessonStep)
                {
                    case LessonStep.SHIP_OPEN_SEND_POPUP:
                    case LessonStep.SHIP_OPEN_SKIP_POPUP:
                        // OK allowed
                        break;
                    default:
                        return;
                }
            }

            switch (this.fishgroundVO.FishgroundState)
            {
                case FishgroundStateEnum.LOCKED:
                    this.soundService.PlaySfx(SoundId.UI_Locked);
                    // The overlay asks for a quest to be completed when the spot is unlocked, or
                    // says that the spot itself is locked.
                    this.showOverlayTextSignal.Fire(
                        this.spotVO.IsUnlocked == true ?
                        new ShowOverlayTextSignal.Parameter(L10N.GetTextId("OverlayText_CompleteQuestToUnlock"), Color.red) :
                        new ShowOverlayTextSignal.Parameter(L10N.GetTextId("OverlayText_SpotIsLocked"), Color.red)
                    );
                    break;
                case FishgroundStateEnum.FREE:
                    this.soundService.PlaySfx(SoundId.GP_FishgroundClick);
                    this.openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.SelectShipPopup, new SelectShipPopupProperties(this.fishgroundVO)));
                    break;
                case FishgroundStateEnum.FISHING:
                    this.soundService.PlaySfx(SoundId.GP_FishgroundClick);
                    // Fishing and recovering both open the skip popup for this fishground.
                    this.openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.SkipFishgroundPopup, new SkipFishgroundPopupProperties(this.fishgroundVO)));
                    break;
                case FishgroundStateEnum.RECOVERING:
                    this.soundService.PlaySfx(SoundId.GP_FishgroundClick);
                    this.openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.SkipFishgroundPopup, new SkipFishgroundPopupProperties(this.fishgroundVO)));
                    break;
                case FishgroundStateEnum.COLLECT_REWARD:
                    this.soundService.PlaySfx(SoundId.GP_FishgroundClick);
                    // Collecting fires a signal carrying the fishground data instead of opening a
                    // popup.
                    this.fishgroundCollectShipSignal.Fire(this.fishgroundVO);
                    break;
            }
        }

        public void OnTouchDown()
        {
        }

        public void OnTouchUp()
        {
        }
    }
}
