/*
 * Carries the special event that a popup should display. Views cast it to the concrete event type
 * they expect.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
  public class EventPopupProperties : IPopupProperties
  {
    public readonly ISpecialEventVO SpecialEventVO;

    public EventPopupProperties(ISpecialEventVO specialEventVO)
    {
      SpecialEventVO = specialEventVO;
    }
  }
}
