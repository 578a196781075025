/*
 * Carries the ShipRewardVO that the ship-reward collection popup receives through
 * IPopupProperties.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
	public class CollectShipRewardPopupProperties : IPopupProperties
	{
		public ShipRewardVO ShipRewardVO;

		public CollectShipRewardPopupProperties(ShipRewardVO shipRewardVo)
		{
			ShipRewardVO = shipRewardVo;
		}
	}
}
