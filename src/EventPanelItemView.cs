/*
 * Shows one entry in the event panel. SetProperties stores a special event, shows its panel icon
 * and remaining time, and starts a once-per-second refresh of the timer text. That refresh stops
 * when the view is disabled. Tapping the entry opens the event's configured popup, if it has one.
 */
using Zenject;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace Briletec
{
	public class EventPanelItemView : UIView, IPointerClickHandler
	{
        public Image EventIcon;
        public TextMeshProUGUI TimerText;

        private ISpecialEventVO specialEventVO;

		public EventPanelItemView()
		{
		}

        public void SetProperties(ISpecialEventVO specialEventVO)
        {
            this.specialEventVO = specialEventVO;

            EventIcon.sprite = iconFactory.CreateGenericIcon(specialEventVO.PanelIcon);

            RefeshTimer();

            StartUpdateEverySecond();
        }

        protected override void DisableView()
        {
            StopUpdateEverySecond();
        }
        
		protected override void OnUpdateEverySecond()
		{
			RefeshTimer();
		}

		private void RefeshTimer()
		{
            // A null event clears the text instead of throwing.
            TimerText.text = specialEventVO == null ? null : L10N.GetTimeLeftStringCompact(specialEventVO.GetTimeLeft());
		}

        public void OnPointerClick(PointerEventData eventData)
        {
            // PopupNameEnum.None means the event has no popup, so the tap does nothing and plays
            // no sound.
            if (specialEventVO.PanelPopup != PopupNameEnum.None)
            {
                soundService.PlaySfx(SoundId.UI_Generic);
                openPopupSignal.Fire(new OpenPopupSignal.Parameter(specialEventVO.PanelPopup, new EventPopupProperties(specialEventVO)));
            }
        }
	}
}
