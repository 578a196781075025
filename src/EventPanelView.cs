/*
 * Lists the running special events that are flagged for the event list, using one pooled
 * EventPanelItem per event. The list is rebuilt on enable and on each special-events-updated
 * signal, and the view stops listening when it is disabled.
 */
using Zenject;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

namespace Briletec
{
	public class EventPanelView : PanelView
	{
        [Inject] private SpecialEventsService specialEventsService;
        [Inject] private SpecialEventsUpdatedSignal specialEventsUpdatedSignal;

        public GameObject EventItemContainer;

		public EventPanelView()
		{
		}

        private void Awake()
        {
            viewName = PanelNameEnum.EventPanel.ToString();
        }

        public override void EnableView()
        {
            specialEventsUpdatedSignal.Listen(OnSpecialEventsUpdated);

            RefreshView();
        }

        private void OnSpecialEventsUpdated()
        {
            RefreshView();
        }

        protected override void DisableView()
        {
            specialEventsUpdatedSignal.Unlisten(OnSpecialEventsUpdated);
        }

        private void RefreshView()
        {
            // Returns every existing item to the pool first, so a rebuild does not duplicate
            // entries; with no listed events the container ends up empty.
            objectPool.ReturnAllPooledClildren(EventItemContainer);

            foreach (var specialEventVO in specialEventsService.RunningEvents)
            {
                // Running events not flagged for the list get no item.
                if (specialEventVO.IsInEventList)
                {
                    var itemGO = objectPool.GetPooledObject("ui", "EventPanelItem");
                    // Passing false keeps the item's local layout values under the container
                    // instead of preserving its world position.
                    itemGO.transform.SetParent(EventItemContainer.transform, false);
                    var itemView = itemGO.GetComponent<EventPanelItemView>();
                    itemView.SetProperties(specialEventVO);
                }
            }
        }
	}
}
