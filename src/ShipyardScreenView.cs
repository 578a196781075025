/*
 * Shipyard screen that lists one pooled row for each ship in the ship service's collection. Its
 * panels are set once in Awake. Each enable rebuilds the list and listens to back. Each disable
 * returns the rows to the pool. Back goes to the recorded home screen.
 */
using UnityEngine;
using Zenject;

namespace Briletec
{
    public class ShipyardScreenView : ScreenView
    {
        [Inject] BackButtonSignal backButtonSignal;
        [Inject] ShipService shipService;

        public GameObject ShipList;

        void Awake()
        {
            viewName = ScreenNameEnum.ShipyardScreen.ToString();

            ActivePanels.Clear();
            ActivePanels.Add(PanelNameEnum.TopBarHeaderCurrencyPanel);
            ActivePanels.Add(PanelNameEnum.BottomBarPanel);
        }

        public override void EnableView()
        {
            FillShipList();

            uiModel.FullscreenDialogHeader = L10N.GetTextId("ShipyardScreen_Header");
            backButtonSignal.Listen(OnBackButton);
        }

        protected override void DisableView()
        {
            ClearList();

            backButtonSignal.Unlisten(OnBackButton);
        }

        void FillShipList()
        {
            // Rows are returned to the pool first, so enabling the screen again never duplicates
            // them.
            ClearList();

            // Row order follows the enumeration order of ShipCollection.Values.
            foreach (ShipVO itemVo in shipService.ShipCollection.Values)
            {
                CreateListItem(itemVo, ShipList);
            }
        }

        void CreateListItem(ShipVO itemVo, GameObject parent)
        {
            var go = objectPool.GetPooledObject("ui", "ShipListItem");
            go.transform.SetParent(parent.transform, false);
            var cardView = go.GetComponent<ShipListItemView>();
            cardView.SetProperties(itemVo);            
        }

        void ClearList()
        {
            objectPool.ReturnAllPooledClildren(ShipList);
            // Scrolls the list back to the top whenever it is cleared.
            ShipList.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        }

        void OnBackButton()
        {
            openScreenSignal.Fire(new OpenScreenSignal.Parameter(uiModel.CurrentHomeScreen));
        }
    }
}
