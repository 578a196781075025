/*
 * Drives the world map. CenterSpotSignal lets other code move the camera to a spot. WorldMapView
 * collects the island, connection line, bottle slot and box slot children, and initialises each
 * island. Show activates the map, subscribes to spot, collectable and per-second signals,
 * refreshes islands, boxes and lines, and tries to spawn a seagull and a video bottle, while Hide
 * removes those subscriptions. Spawns are gated by CollectablesService, and a new seagull or
 * bottle object is taken only while the previous one is no longer active. Init must run before
 * Show, because Show iterates the lists that Init fills.
 */
namespace Briletec
{
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using Zenject;

    // This signal is fired when we load a game state saved and the slot unlocked is not visible in current camera position
    public class CenterSpotSignal : Signal<CenterSpotSignal.Parameter, CenterSpotSignal>
    {
        public class Parameter
        {
            public readonly int SpotId;

            public Parameter(int spotId)
            {
                this.SpotId = spotId;
            }
        }
    }

    public class WorldMapView : MonoBehaviour
    {
        public WorldMapCamera WorldMapCamera;

        [Inject] private ObjectPool objectPool;
        [Inject] private SpotUpdatedSignal spotUpdatedSignal;
        [Inject] private SpotService spotService;
        [Inject] private CenterSpotSignal centerSpotSignal;
        [Inject] private CollectablesService collectablesService;
        [Inject] private CollectableReadyToSpawnSignal collectableReadyToSpawnSignal;
        [Inject] private UpdateEverySecondSignal updateEverySecondSignal;

        /// <summary>
        /// Filled in hierarchy order. RefreshConnectionLines relies on this order lining up with
        /// spotConnectionLines.
        /// </summary>
        private List<IslandSpotView> islandSpotViews;
        private List<SpotConnectionLineView> spotConnectionLines;
        private List<VideoBottleSlot> videoBottleSlots;
        private List<SpotBoxSlot> spotBoxSlots;
        private GameObject videoBottleGameObject;
        private GameObject seagulGameObject;
        private Coroutine updateEverySecondCoroutine;

        public void Init()
        {
            this.islandSpotViews = GetComponentsInChildren<IslandSpotView>().ToList();
            this.spotConnectionLines = GetComponentsInChildren<SpotConnectionLineView>().ToList();
            this.videoBottleSlots = GetComponentsInChildren<VideoBottleSlot>().ToList();
            this.spotBoxSlots = GetComponentsInChildren<SpotBoxSlot>().ToList();

            // Unlike the other listeners, this one is added in Init and stays while the map is
            // hidden.
            this.centerSpotSignal.Listen(this.OnCenterSpot);

            foreach (var islandSpotView in this.islandSpotViews)
            {
                islandSpotView.Init();
            }
        }


        private void OnCenterSpot(CenterSpotSignal.Parameter parameter)
        {
            // Ids with no matching island are ignored.
            var spot = this.islandSpotViews.Find(s => s.SpotId == parameter.SpotId);
            if(spot != null)
            {
                // SetCameraX clamps x, so a spot near either end may not end up centered.
                this.WorldMapCamera.SetCameraX(spot.transform.position.x);
            }
        }

        public void Show()
        {
            this.gameObject.SetActive(true);
            // Each Listen here is paired with an Unlisten in Hide.
            spotUpdatedSignal.Listen(OnSpotUpdated);
            this.collectableReadyToSpawnSignal.Listen(this.OnCollectableReadyToSpawn);
            foreach (var islandSpotView in this.islandSpotViews)
            {
                islandSpotView.RefreshView();
            }
            RefreshView();

            this.SpawnCollectable(CollectablesType.SEAGULL);
            this.SpawnCollectable(CollectablesType.VIDEO_BOTTLE);

            // A seagull spawn is attempted every second while the map is shown. The service
            // decides whether one may appear.
            this.updateEverySecondSignal.Listen(this.OnUpdateEverySecond);
        }

        public void Hide()
        {
            this.gameObject.SetActive(false);
            spotUpdatedSignal.Unlisten(OnSpotUpdated);
            this.collectableReadyToSpawnSignal.Unlisten(this.OnCollectableReadyToSpawn);
            this.updateEverySecondSignal.Unlisten(this.OnUpdateEverySecond);
        }

        private void OnUpdateEverySecond()
        {
            this.SpawnCollectable(CollectablesType.SEAGULL);
        }

        private void OnCollectableReadyToSpawn(CollectableReadyToSpawnSignal.Parameter parameter)
        {
            this.SpawnCollectable(parameter.CollectablesType);
        }

        private void SpawnCollectable(CollectablesType collectablesType)
        {
            // This service check applies to each type, including the per-second seagull attempts.
            if (this.collectablesService.CanSpawnCollectable(collectablesType) == false)
            {
                return;
            }

            switch (collectablesType)
            {
                case CollectablesType.SEAGULL:
                    this.SpawnSeagul();

                    break;
                case CollectablesType.VIDEO_BOTTLE:
                    this.SpawnVideoBottle();

                    break;
            }
        }

        private void SpawnVideoBottle()
        {
            // A bottle object that is still active in the hierarchy blocks a new spawn. Otherwise
            // a pooled one is taken.
            if (this.videoBottleGameObject)
            {
                if (this.videoBottleGameObject && this.videoBottleGameObject.activeInHierarchy == true)
                {
                    return;
                }
            }
            int currentSpotId = this.spotService.GetCurrentSpot().Definition.Id;
            // A bottle appears only if the current spot has a VideoBottleSlot. Otherwise nothing
            // is spawned and the service is not told.
            var slot = this.videoBottleSlots.Find(s => s.SpotId == currentSpotId);

            if (slot != null)
            {
                this.videoBottleGameObject = this.objectPool.GetPooledObject("ui", "VideoBoxPrefab");
                this.videoBottleGameObject.transform.SetParent(slot.transform, false);

                // The service is told about the spawn only after the object has been placed.
                this.collectablesService.SpawnVideoBottle();
            }
        }

        private void SpawnSeagul()
        {
            if (this.seagulGameObject)
            {
                if (this.seagulGameObject && this.seagulGameObject.activeInHierarchy == true)
                {
                    return;
                }
            }

            // The seagull is parented to the map itself rather than to a slot, and its SeagulView
            // is started with Spawn.
            this.seagulGameObject = this.objectPool.GetPooledObject("ui", "CollectionShipPrefab");
            this.seagulGameObject.transform.SetParent(this.transform, false);
            var seagulRef = this.seagulGameObject.GetComponent<SeagulView>();
            seagulRef.Spawn();

            this.collectablesService.SpawnSeagul();
        }

        private void OnSpotUpdated(SpotVO spotVO)
        {
            this.RefreshView();
        }

        private void RefreshView()
        {
            this.RefreshBoxes();
            this.RefreshConnectionLines();
        }

        private void RefreshBoxes()
        {
            // All boxes under the map go back to the pool first, and at most one is spawned below,
            // so each refresh leaves at most one box.
            var gameObjects = base.GetComponentsInChildren<SpotBoxView>();
            foreach (var gameObject in gameObjects)
            {
                this.objectPool.ReturnPooledObject(gameObject.gameObject);
            }

            var currentSpot = this.spotService.GetCurrentSpot();

            // The current spot's box can be collected while the spot is unlocked and its box is
            // not yet collected. Otherwise the next locked spot, if any, shows a locked box.
            if (currentSpot.IsUnlocked && currentSpot.UnlockBoxCollected == false)
            {
                this.SpawnBox(currentSpot, true);
            }
            else
            {
                var nextLockedSpot = this.spotService.GetNextLockedSpot();
                if (nextLockedSpot != null)
                {
                    this.SpawnBox(nextLockedSpot, false);
                }
            }
        }

        private void SpawnBox(SpotVO spotVO, bool canBeCollected)
        {
            // Spots whose BoxBeforeUnlock is 0 get no box.
            if (spotVO.Definition.BoxBeforeUnlock == 0)
            {
                return;
            }

            // Expects a SpotBoxSlot with the spot's id. Find returns null when none matches.
            var spotBoxSlot = this.spotBoxSlots.Find(s => s.SpotId == spotVO.Definition.Id);

            var prefabName = canBeCollected == true ? "SpotBoxPrefab" : "SpotBoxLockedPrefab";
            var boxGameObject = this.objectPool.GetPooledObject("ui", prefabName);
            boxGameObject.transform.SetParent(spotBoxSlot.transform, false);

            var spotBoxView = boxGameObject.GetComponentInChildren<SpotBoxView>();
            spotBoxView.SetProperties(spotVO, canBeCollected);
        }

        private void RefreshConnectionLines()
        {
            for (int i = 0; i < this.islandSpotViews.Count - 1; i++)
            {
                var spotView = this.islandSpotViews[i + 1];
                bool unlocked = this.spotService.GetSpot(spotView.SpotId).IsUnlocked;

                this.spotConnectionLines[i].SetLocked(!unlocked);
            }
        }
    }
}
