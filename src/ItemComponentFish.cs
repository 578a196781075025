/*
 * Fish level item. On spawn, the fish body is hidden, only a ripple attention layer scaled by size
 * category shows, and grid blocking is off. On reveal, the fish is shown, tinted by rarity and
 * scaled by size category. A regular reveal also makes it tappable, stops grid movement and turns
 * grid blocking back on. Unlike other items, it is never collected on reveal, and collecting it
 * adds no effect.
 */
using UnityEngine;

namespace Briletec {

    public class ItemComponentFish : ItemComponent {

        public GameObject FishItem;
        public SpriteRenderer Fishrenderer;

        /// <summary>
        /// Both tables hold seven entries indexed by (int)FishSizeCategory, so the category must be
        /// between 0 and 6. For example, category 2 gives a ripple scale of 0.8 and a fish scale of
        /// 0.5.
        /// </summary>
        static float[] rippleSizeFactor = { 0.7f, 0.75f, 0.8f, 0.85f, 0.9f, 0.95f, 1f };
        static float[] fishSizeFactor = { 0.4f, 0.45f, 0.5f, 0.65f, 0.8f, 1f, 1.2f };

        public FishLevelItem FishLevelItem { get { return LevelItem as FishLevelItem; } }

        protected override void CreateAttentionLayer() {
            GameObject go = prefabFactory.Create("ui", "AttentionLayerRipple");
            go.transform.SetParent(gameObject.transform, false);
            attentionLayer = go.GetComponent<AttentionLayer>();
        }

        protected override void OnSpawn() {
            FishItem.SetActive(false);
            // Relies on an attention layer existing at spawn time, which Awake guarantees by
            // building the ripple layer when the prefab has none.
            attentionLayer.transform.localScale = Vector3.one * rippleSizeFactor[(int)FishLevelItem.FishSizeCategory];

            if (gridBlocker) {
                // While hidden, the fish does not block the grid.
                gridBlocker.enabled = false;
            }
        }

        protected override void OnReveal(bool isRegularReveal) {

            FishItem.SetActive(true);
            Fishrenderer.color = RarityColor.GetFishColorGrid(LevelItem.Rarity);
            Fishrenderer.transform.localScale = Vector3.one * fishSizeFactor[(int)FishLevelItem.FishSizeCategory];
            if (isRegularReveal) {
                boxCollider.enabled = true;
                // Requires a GridMover on the object. Only a regular reveal stops movement and
                // restores blocking, so a non-regular reveal leaves the fish moving.
                GetComponent<GridMover>().enabled = false;
                if (gridBlocker) {
                    gridBlocker.enabled = true;
                }
            }
        }

        protected override void PlayRevealSound() {
            soundService.PlaySfx(SoundId.GetFindFishSfx(FishLevelItem.Rarity));
        }

        protected override void OnCollect() {
            // nothing special to do in here
        }
    }
}
