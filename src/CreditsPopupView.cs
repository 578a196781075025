/*
 * A static credits popup; it ignores any properties it gets and only closes when its button is
 * pressed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Briletec
{
  public class CreditsPopupView : PopupView
  {
    public Button CloseButton;

    void Awake()
    {
      viewName = PopupNameEnum.CreditsPopup.ToString();

      CloseButton.onClick.AddListener(Close);
    }

    public override void SetProperties(IPopupProperties properties)
    {
    }
  }
}
