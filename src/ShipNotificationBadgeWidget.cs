/*
 * Ship-upgrade notification badge that shows how many ships can be upgraded, and hides itself when
 * that count is zero.
 */
using TMPro;

namespace Briletec
{
  public class ShipNotificationBadgeWidget : AbstractNotificationBadgeWidget
  {
    private TextMeshProUGUI counterText;

    void Awake()
    {
      gameObject.SetActive(false);
      InGameNotificationType = InGameNotificationType.SHIP_UPGRADE;
      // Inactive objects are included in the search because the badge has just been deactivated.
      counterText = GetComponentInChildren<TextMeshProUGUI>(true);
    }

    protected override void RefreshBadge()
    {
      var shipsToUpgrade = inGameNotificationService.UpgradeableShipCount;
      counterText.text = shipsToUpgrade.ToString();
      gameObject.SetActive(shipsToUpgrade > 0);
    }
  }
}
