/*
 * Free-offer shop badge that stays hidden for players below level 2 and otherwise shows while free
 * shop items are available.
 */
using Zenject;

namespace Briletec
{
  public class ShopNotificationBadgeWidget : AbstractNotificationBadgeWidget
  {
    [Inject]
    private PlayerService playerService;

    void Awake()
    {
      gameObject.SetActive(false);
      InGameNotificationType = InGameNotificationType.SHOP_FREE_OFFER;
    }

    protected override void RefreshBadge()
    {
      if (playerService.IsBelowLevel2())
      {
        gameObject.SetActive(false);
        return;
      }

      gameObject.SetActive(inGameNotificationService.FreeShopItemsAvailable);
    }
  }
}
