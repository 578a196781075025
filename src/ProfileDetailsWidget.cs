/*
 * Fills a profile view with a list of player statistics and a list of trophies. The stats are
 * worked out from the fish collection and, when given, the stored success rate. Each stat becomes
 * a pooled PlayerStatListItem. Each unlocked boss fish, one with SUPREME rarity, becomes a pooled
 * TrophyListItem. SetProperties returns the old rows to the pool before filling both lists again.
 */
using System.Collections.Generic;
using System.Linq;
using PlayFab.ClientModels;
using UnityEngine;

namespace Briletec
{
  public class ProfileDetailsWidget : UIView
  {
    public GameObject PlayerStatsList;

    public GameObject TrophyList;

    public void SetProperties(List<FishVO> fishList, List<StatisticValue> playerStatistics)
    {
      // Returning earlier rows first keeps repeated calls from stacking duplicate entries.
      ClearList();

      FillPlayerStatsList(fishList, playerStatistics);

      FillTrophyList(fishList);
    }

    private void FillPlayerStatsList(List<FishVO> fishList, List<StatisticValue> playerStatistics)
    {
      var discoverdFish = fishList.Count(f => f.CollectionCard.IsUnlocked);
      AddStatItem(L10N.GetTextId("PlayerProfilePopup_FishDiscoverd"), L10N.FormatNumber(discoverdFish));

      var fishCaught = fishList.Sum(f => f.CatchCounter);
      AddStatItem(L10N.GetTextId("PlayerProfilePopup_FishCaught"), L10N.FormatNumber(fishCaught));

      if (playerStatistics != null)
      {
        // The success rate is stored in tenths of a percent; for example, a stored 873 is shown as
        // 87.3 percent. The row is left out if the statistic is missing or no statistics are
        // passed.
        var statisticValue = playerStatistics.Find(s => s.StatisticName == LeaderboardId.SuccessRate.ToString());
        if (statisticValue != null)
        {
          AddStatItem(L10N.GetTextId("PlayerProfilePopup_CatchRate"), L10N.GetTextId("Common_PercentValue", System.Math.Round(statisticValue.Value / 10f, 1)));
        }
      }

      var bossfishCount = fishList.Count(f => f.Rarity == RarityEnum.SUPREME && f.CollectionCard.IsUnlocked);
      AddStatItem(L10N.GetTextId("PlayerProfilePopup_BossfishDiscovered"), L10N.FormatNumber(bossfishCount));
      // This total counts catches of every SUPREME fish, unlocked or not.
      var bossfishCaughtCount = fishList.Where(fishVO => fishVO.Rarity == RarityEnum.SUPREME).Sum(fishVO => fishVO.CatchCounter);
      AddStatItem(L10N.GetTextId("PlayerProfilePopup_BossfishCount"), L10N.FormatNumber(bossfishCaughtCount));

      // biggest fish
      FishVO biggestFishVo = null;
      // Fish with a record size of 0 are never chosen, so the row is left out when nothing has
      // been measured. Because the comparison is strictly greater, the earliest fish in the list
      // wins a tie.
      foreach (var fishVo in fishList)
      {
        if (biggestFishVo == null)
        {
          if (fishVo.RecordSize > 0)
          {
            biggestFishVo = fishVo;
          }
        }
        else
        {
          if (fishVo.RecordSize > biggestFishVo.RecordSize)
          {
            biggestFishVo = fishVo;
          }
        }
      }

      if (biggestFishVo != null)
      {
        AddStatItem(L10N.GetTextId("PlayerProfilePopup_BiggestFish"), stringFactory.GetFishName(biggestFishVo.Definition.Id, true) + " (" + stringFactory.GetFishSizeString(biggestFishVo.RecordSize) + ")");
      }

      // favorite fish
      FishVO favoriteFishVo = null;
      // Same scan by catch count: fish never caught are skipped, and on a tie the earliest fish in
      // the list is kept.
      foreach (var fishVO in fishList)
      {
        if (favoriteFishVo == null)
        {
          if (fishVO.CatchCounter > 0)
          {
            favoriteFishVo = fishVO;
          }
        }
        else
        {
          if (fishVO.CatchCounter > favoriteFishVo.CatchCounter)
          {
            favoriteFishVo = fishVO;
          }
        }
      }

      if (favoriteFishVo != null)
      {
        AddStatItem(L10N.GetTextId("PlayerProfilePopup_FavoriteFish"), stringFactory.GetFishName(favoriteFishVo.Definition.Id, true) + " (" + favoriteFishVo.CatchCounter + ")");
      }
    }

    private void AddStatItem(string nameText, string valueText)
    {
      var itemGo = objectPool.GetPooledObject("ui", "PlayerStatListItem");
      itemGo.transform.SetParent(PlayerStatsList.transform, false);
      var item = itemGo.GetComponent<PlayerStatListItemView>();
      item.SetProperties(nameText, valueText);
    }

    private void FillTrophyList(List<FishVO> fishList)
    {
      // Only unlocked SUPREME fish get a trophy row.
      var bossfishList = fishList.FindAll(f => f.CollectionCard.IsUnlocked && f.Definition.Rarity == RarityEnum.SUPREME);
      foreach (var fishVo in bossfishList)
      {
        var itemGo = objectPool.GetPooledObject("ui", "TrophyListItem");
        itemGo.transform.SetParent(TrophyList.transform, false);
        var item = itemGo.GetComponent<TrophyListItemView>();
        item.SetProperties(fishVo);
      }
    }

    private void ClearList()
    {
      objectPool.ReturnAllPooledClildren(PlayerStatsList);
      objectPool.ReturnAllPooledClildren(TrophyList);
    }
  }
}
