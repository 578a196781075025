/*
 * Shown when a level ends. It gives the reason text, a give-up action and, only when the player is
 * out of turns, an HC-priced offer of extra turns. Buying fires BuyMoreMovesSignal and keeps the
 * popup open until BuyMoreMovesResultSignal reports success, which closes it and tracks the
 * purchase. A failed result leaves it open. Giving up closes the popup, fires GiveUpSpotSignal and
 * tracks that choice. The result listener is added in SetProperties and removed in DisableView.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
  public class LevelEndPopupProperties : IPopupProperties
  {
    public LevelEndReason LevelEndReason;

    public LevelEndPopupProperties(LevelEndReason levelEndReason)
    {
      LevelEndReason = levelEndReason;
    }
  }

  public class LevelEndPopupView : PopupView
  {
    public TMPro.TextMeshProUGUI ReasonText;
    public CostLabelButton BuyMoreMovesCostLabelButton;
    public Button GiveUpRunButton;

    [Inject]
    private BuyMoreMovesSignal buyMoreMovesSignal;
    [Inject]
    private BuyMoreMovesResultSignal buyMoreMovesResultSignal;
    [Inject]
    private GiveUpSpotSignal giveUpSpotSignal;
    [Inject]
    private TrackingService trackingService;

    void Awake()
    {
      viewName = PopupNameEnum.LevelEndPopup.ToString();

      CloseOnTapOnBackground = false;

      BuyMoreMovesCostLabelButton.onClick.AddListener(OnBuyMoreMoves);
      GiveUpRunButton.onClick.AddListener(OnGiveUpRun);
    }

    public override void SetProperties(IPopupProperties properties)
    {
      var popupProperties = (LevelEndPopupProperties)properties;

      openOverlaySignal.Fire(new OpenOverlaySignal.Parameter(OverlayNameEnum.CurrencyOverlay));

      // The text id is built from the enum name; for example OUT_OF_TURNS gives
      // LevelEndReason_OUT_OF_TURNS. Each reason value therefore needs a matching text id.
      ReasonText.text = L10N.GetTextId("LevelEndReason_" + popupProperties.LevelEndReason);

      BuyMoreMovesCostLabelButton.gameObject.SetActive(popupProperties.LevelEndReason == LevelEndReason.OUT_OF_TURNS);
      // The cost and the turn count in the label both come from BalancingValues. The cost is set
      // even when the button is hidden.
      BuyMoreMovesCostLabelButton.SetCost(BalancingValues.EXTRA_TURNS_COST, CurrencyType.HC, L10N.GetTextId("LevelEndPopup_Button_MoreTurns", BalancingValues.EXTRA_TURNS_COUNT), null);
      buyMoreMovesResultSignal.Listen(OnBuyMoreMovesResult);
    }

    protected override void DisableView()
    {
      buyMoreMovesResultSignal.Unlisten(OnBuyMoreMovesResult);
    }

    private void OnBuyMoreMoves()
    {
      buyMoreMovesSignal.Fire();
    }

    private void OnGiveUpRun()
    {
      // The popup closes before the give-up signal fires.
      Close();

      giveUpSpotSignal.Fire(new GiveUpSpotSignal.Parameter(true));
      trackingService.TrackOutOfMoves(false);
    }

    private void OnBuyMoreMovesResult(BuyMoreMovesResultSignal.Parameter parameter)
    {
      if (parameter.Success)
      {
        Close();
        trackingService.TrackOutOfMoves(true);
      }
    }
  }
}
