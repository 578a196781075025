/*
 * Level item that grants turns. It is shown with the star attention layer and plays the common
 * rarity sound when revealed. On a regular reveal it is collected at once, and its collect effect
 * shows the amount with a plus label.
 */
using UnityEngine;
using Zenject;

namespace Briletec {
    public class ItemComponenTurnsPlus : ItemComponent {

        protected override void CreateAttentionLayer() {
            GameObject go = prefabFactory.Create("ui", "AttentionLayerStars");
            go.transform.SetParent(gameObject.transform, false);
            attentionLayer = go.GetComponent<AttentionLayer>();
        }

        protected override void OnReveal(bool isRegularReveal) {

            // A regular reveal collects immediately; the turn gain itself is applied in
            // GameplayModel.CollectLevelItem under Item_TurnsPlus.
            if (isRegularReveal) {
                Collect();
            }
        }

        protected override void PlayRevealSound() {
            soundService.PlaySfx(SoundId.GP_RarityLong_COMMON);
        }

        protected override void OnCollect() {

            GameObject go = prefabFactory.Create("ui", "CollectItemEffect");
            ItemCollectEffectView view = go.GetComponentInChildren<ItemCollectEffectView>();

            // Shows the sprite rising from this position with Amount formatted through the
            // Common_PlusValue text id.
            view.Play(transform.position, GetComponent<SpriteRenderer>().sprite, L10N.GetTextId("Common_PlusValue", L10N.FormatNumber(LevelItem.Amount)));
        }
    }
}
