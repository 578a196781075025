/*
 * Rebuilds a spot's fish list from pooled rows. Earlier rows go back to the pool and the list
 * resets to anchored position zero. A row is then made for each fish below SUPREME rarity, ordered
 * by definition rarity with the highest first.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;

namespace Briletec
{
    public class SpotFishListView : UIView
    {
		public GameObject FishList;

		[Inject]
		private FishService fishService;

		public void SetProperties(SpotVO spotVO)
		{
			List <FishVO> fishInSpot = fishService.GetFishList (spotVO.Definition.FishInSpot.IdList);
			fishInSpot = fishInSpot.OrderByDescending (o => o.Definition.Rarity).ToList();

			objectPool.ReturnAllPooledClildren(FishList);
			FishList.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			foreach (FishVO fish in fishInSpot)
			{
				// not showing mythics
				if (fish.Rarity < RarityEnum.SUPREME) {
					GameObject go = objectPool.GetPooledObject ("ui", "SpotFishListItem");
					go.transform.SetParent (FishList.transform, false);
					SpotFishListItemView itemView = go.GetComponent<SpotFishListItemView> ();
					// A fish counts as caught when its definition id is a key in the spot's
					// CaughtFish.
					itemView.SetProperties (fish, spotVO.CaughtFish.ContainsKey (fish.Definition.Id));
				}
			}	
		}

		
    }
}
