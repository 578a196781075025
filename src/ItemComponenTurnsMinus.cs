/*
 * Level item that costs turns. It is shown with the negative star attention layer and plays the
 * bad-element sound when revealed. On a regular reveal it is collected at once, and its collect
 * effect shows the amount with a minus label.
 */
using UnityEngine;
using Zenject;

namespace Briletec {

    public class ItemComponenTurnsMinus : ItemComponent {

        protected override void CreateAttentionLayer() {
            GameObject go = prefabFactory.Create("ui", "AttentionLayerStars_Negative");
            go.transform.SetParent(gameObject.transform, false);
            attentionLayer = go.GetComponent<AttentionLayer>();
        }

        protected override void OnReveal(bool isRegularReveal) {

            // No tap is needed: a regular reveal collects the item immediately, while a
            // non-regular reveal leaves it on the board.
            if (isRegularReveal) {
                Collect();
            }
        }

        protected override void PlayRevealSound() {
            soundService.PlaySfx(SoundId.GP_FindBadElement);
        }

        protected override void OnCollect() {

            GameObject go = prefabFactory.Create("ui", "CollectItemEffect");
            ItemCollectEffectView view = go.GetComponentInChildren<ItemCollectEffectView>();

            // The effect uses this object's current sprite and formats Amount through the
            // Common_MinusValue text id.
            view.Play(transform.position, GetComponent<SpriteRenderer>().sprite, L10N.GetTextId("Common_MinusValue", L10N.FormatNumber(LevelItem.Amount)));
        }
    }
}
