/*
 * Oil barrel level item. It is marked by a negative star attention layer, and the barrel object is
 * hidden at spawn and shown on reveal. A regular reveal collects it at once and plays the
 * bad-element sound, with no collect effect of its own.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Briletec {

    public class ItemComponentOil : ItemComponent {

        public GameObject Barrel;
        public List<Vector2> SplashSpawnPoints = AdjacentDirections.TWO_AXIS;

        protected override void CreateAttentionLayer() {
            GameObject go = prefabFactory.Create("ui", "AttentionLayerStars_Negative");
            go.transform.SetParent(gameObject.transform, false);
            attentionLayer = go.GetComponent<AttentionLayer>();
        }

        protected override void OnSpawn() {
            Barrel.SetActive(false);
        }

        protected override void OnReveal(bool isRegularReveal) {
            // The barrel is shown for both reveal kinds, but only a regular reveal collects the
            // item.
            Barrel.SetActive(true);
            if (isRegularReveal) {
                Collect();
            }
        }

        protected override void PlayRevealSound() {
            soundService.PlaySfx(SoundId.GP_FindBadElement);
        }
    }
}
