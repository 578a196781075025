/*
 * A prime-time event popup that shows the bonus and a countdown; background taps do not close it.
 * SetProperties starts the per-second update, and DisableView stops it. Each tick redraws the
 * timer and closes the popup once no time is left. The show button closes the popup and opens the
 * shop screen with the prime-time source.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Briletec
{
  public class EventPrimeTimePopupView : PopupView
  {
    public Button CloseButton;
    public Button ShowMeButton;
    public TMPro.TextMeshProUGUI BonusText;
    public TMPro.TextMeshProUGUI TimerText;

    private PrimeTimeEventVO primeTimeEventVO;

    void Awake()
    {
      viewName = PopupNameEnum.EventPrimeTimePopup.ToString();

      CloseOnTapOnBackground = false;
      CloseButton.onClick.AddListener(Close);
      ShowMeButton.onClick.AddListener(OnGoToShop);
    }

    public override void SetProperties(IPopupProperties properties)
    {
      var popupProperties = (EventPopupProperties)properties;
      // The as cast yields null for any event that is not a PrimeTimeEventVO.
      primeTimeEventVO = popupProperties.SpecialEventVO as PrimeTimeEventVO;

      BonusText.text = L10N.GetTextId("EventPopup_PrimeTime_Bonus", primeTimeEventVO.EventInfo.Bonus);

      StartUpdateEverySecond();
      RefeshTimer();
    }

    protected override void DisableView()
    {
      StopUpdateEverySecond();
    }

    protected override void OnUpdateEverySecond()
    {
      RefeshTimer();
      // Checked after the redraw, so the final timer text is written before Close runs. A zero or
      // negative time left closes the popup.
      if (primeTimeEventVO.GetTimeLeft().TotalSeconds <= 0)
      {
        Close();
      }
    }

    private void RefeshTimer()
    {
      TimerText.text = primeTimeEventVO != null ? L10N.GetTimeLeftStringCompact(primeTimeEventVO.GetTimeLeft()) : null;
    }

    private void OnGoToShop()
    {
      Close();
      openScreenSignal.Fire(new OpenScreenSignal.Parameter(ScreenNameEnum.ShopScreen, new ShopScreenProperties(ShopSource.PRIME_TIME)));
    }
  }
}
