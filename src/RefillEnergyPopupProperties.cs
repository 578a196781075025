/*
 * Carries one flag, OutOfEnergy, set at construction.
 */
using UnityEngine;

namespace Briletec {

    public class RefillEnergyPopupProperties : IPopupProperties {

		public bool OutOfEnergy;
		
		public RefillEnergyPopupProperties(bool outOfEnergy) {
			OutOfEnergy = outOfEnergy;
		}
	}
}
