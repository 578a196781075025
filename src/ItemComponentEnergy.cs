/*
 * Energy level item, covering both Item_Energy and other types handled here such as
 * Item_EnergyRefill. It shows a star attention layer and plays the common rarity sound on reveal.
 * A regular reveal makes it tappable and schedules an auto-collect after half a second. The
 * collect effect shows a plus amount only for Item_Energy and no text for other types. When turns
 * run out, revealed items are re-scheduled for auto-collect.
 */
using UnityEngine;
using Zenject;

namespace Briletec {

    public class ItemComponentEnergy : ItemComponent {

        protected override void CreateAttentionLayer() {
            GameObject go = prefabFactory.Create("ui", "AttentionLayerStars");
            go.transform.SetParent(gameObject.transform, false);
            attentionLayer = go.GetComponent<AttentionLayer>();
        }

        protected override void OnReveal(bool isRegularReveal) {

            if (isRegularReveal) {
                // Requires a BoxCollider, which is enabled here so the player can tap the item
                // before the timer fires.
                boxCollider.enabled = true;
                StartCoroutine(CollectAutomatically(0.5f));
            }
        }

        protected override void PlayRevealSound() {
            soundService.PlaySfx(SoundId.GP_RarityLong_COMMON);
        }

        protected override void OnCollect() {

            GameObject go = prefabFactory.Create("ui", "CollectItemEffect");
            ItemCollectEffectView view = go.GetComponentInChildren<ItemCollectEffectView>();

            // Only Item_Energy carries a meaningful Amount to display; a refill fills energy, so
            // its effect has no number.
            if (LevelItem.Type == LevelItemType.Item_Energy) {
                view.Play(transform.position, GetComponent<SpriteRenderer>().sprite, L10N.GetTextId("Common_PlusValue", L10N.FormatNumber(LevelItem.Amount)));
            } else {
                view.Play(transform.position, GetComponent<SpriteRenderer>().sprite, string.Empty);
            }
        }

        public override void OnOutOfTurns() {
            // Restarts the auto-collect only for revealed items, after cancelling any timer
            // already running.
            StopAllCoroutines();
            if (LevelItem.IsRevealed) {
                StartCoroutine(CollectAutomatically(0.5f));
            }
        }
    }
}
