/*
 * Notification badge for one shop product. Assigning ProductId refreshes it at once. It is shown
 * only while the product is among the shop's free products and is also available.
 */
using Zenject;

namespace Briletec
{
  public class FreePackageNotificationBadgeWidget : AbstractNotificationBadgeWidget
  {
    [Inject]
    private ProductService productService;

    [Inject]
    private ShopService shopService;

    private string productId;

    public string ProductId
    {
      get { return productId; }
      set
      {
        productId = value;
        // A refresh on every assignment lets the badge follow the product it is bound to right
        // away.
        RefreshBadge();
      }
    }

    void Awake()
    {
      // Starts hidden until a refresh decides whether it should show.
      gameObject.SetActive(false);
      InGameNotificationType = InGameNotificationType.SHOP_FREE_OFFER;
    }

    protected override void RefreshBadge()
    {
      var isBadgeVisible = false;
      if (!string.IsNullOrEmpty(ProductId))
      {
        // A null or empty ProductId keeps the badge hidden.
        isBadgeVisible = shopService.FreeProducts.Contains(ProductId) && productService.IsProductAvailable(ProductId);
      }

      gameObject.SetActive(isBadgeVisible);
    }
  }
}
