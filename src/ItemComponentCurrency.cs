/*
 * Shared base for currency items such as HC and SC. It shows a star attention layer and makes a
 * regularly revealed item tappable. It also schedules an automatic collect after half a second,
 * and its collect effect shows the amount with a plus label. When turns run out, any pending
 * collect is restarted, but only for revealed items. The reveal sound comes from subclasses.
 */
using UnityEngine;
using Zenject;

namespace Briletec {

    public class ItemComponentCurrency : ItemComponent {

        protected override void CreateAttentionLayer() {
            GameObject go = prefabFactory.Create("ui", "AttentionLayerStars");
            go.transform.SetParent(gameObject.transform, false);
            attentionLayer = go.GetComponent<AttentionLayer>();
        }

        protected override void OnReveal(bool isRegularReveal) {

            if (isRegularReveal) {
                // Expects a BoxCollider on the object. Enabling it lets the player tap to collect
                // before the 0.5 second auto-collect fires.
                boxCollider.enabled = true;
                StartCoroutine(CollectAutomatically(0.5f));
            }
        }

        protected override void OnCollect() {

            GameObject go = prefabFactory.Create("ui", "CollectItemEffect");
            ItemCollectEffectView view = go.GetComponentInChildren<ItemCollectEffectView>();

            view.Play(transform.position, GetComponent<SpriteRenderer>().sprite, L10N.GetTextId("Common_PlusValue", L10N.FormatNumber(LevelItem.Amount)));
        }

        public override void OnOutOfTurns() {
            // Stops a pending auto-collect before starting a fresh one, so at most one timer from
            // this path runs. An unrevealed item gets no timer.
            StopAllCoroutines();
            if (LevelItem.IsRevealed) {
                StartCoroutine(CollectAutomatically(0.5f));
            }
        }
    }
}
