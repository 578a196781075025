using UnityEngine;
using Zenject;

namespace Briletec {

    public class ItemComponentHC : ItemComponentCurrency {

        protected override void PlayRevealSound() {
            soundService.PlaySfx(SoundId.GP_HardCurrency);
        }
    }
}
