/*
 * Equipment level item. On spawn, its sprite is replaced with a preview icon built from the level
 * item, and a smoke attention layer marks it. The reveal sound follows the equipment rarity. A
 * regular reveal makes it tappable and auto-collects it after half a second. The collect effect
 * shows the amount with a plus label, and running out of turns re-schedules collection for
 * revealed items.
 */
using UnityEngine;
using Zenject;

namespace Briletec {

    public class ItemComponentEquipment : ItemComponent {

        [Inject]
        IconFactory iconFactory;

        /// <summary>
        /// This is null when LevelItem is not an EquipmentItem, so PlayRevealSound relies on the
        /// wrapped item having this type.
        /// </summary>
        public EquipmentItem EquipmentItem { get { return LevelItem as EquipmentItem; } }

        protected override void OnSpawn() {
            // The icon is set while Spawn keeps the renderer disabled, so it first becomes visible
            // on Reveal.
            ItemSpriteRenderer.sprite = iconFactory.CreateLevelItemPreviewIcon(LevelItem);
        }

        protected override void CreateAttentionLayer() {
            GameObject go = prefabFactory.Create("ui", "AttentionLayerSmoke");
            go.transform.SetParent(gameObject.transform, false);
            attentionLayer = go.GetComponent<AttentionLayer>();
        }

        protected override void OnReveal(bool isRegularReveal) {

            if (isRegularReveal) {
                boxCollider.enabled = true;
                StartCoroutine(CollectAutomatically(0.5f));
            }
        }

        protected override void PlayRevealSound() {
            // The reveal sound is chosen by the rarity of the equipment item itself.
            soundService.PlaySfx(SoundId.GetRarityLongSfx(EquipmentItem.Rarity));
        }

        protected override void OnCollect() {
            GameObject go = prefabFactory.Create("ui", "CollectItemEffect");
            ItemCollectEffectView view = go.GetComponentInChildren<ItemCollectEffectView>();

            view.Play(transform.position, GetComponent<SpriteRenderer>().sprite, L10N.GetTextId("Common_PlusValue", L10N.FormatNumber(LevelItem.Amount)));
        }

        public override void OnOutOfTurns() {
            // Cancels any running timer, then starts a new one only for a revealed item.
            StopAllCoroutines();
            if (LevelItem.IsRevealed) {
                StartCoroutine(CollectAutomatically(0.5f));
            }
        }
    }
}
