/*
 * SC currency item; it adds only the soft currency reveal sound to the shared currency behaviour.
 */
using UnityEngine;
using Zenject;

namespace Briletec {

    public class ItemComponentSC : ItemComponentCurrency {

        protected override void PlayRevealSound() {
            soundService.PlaySfx(SoundId.GP_SoftCurrency);
        }
    }
}
