/*
 * Builds the shop popup from five package sections and scrolls to the one that fits why the shop
 * was opened. SetProperties stores the fullscreen flag and source, and subscribes to the back
 * button and to timed-offer updates. It fills every section from ShopService lists through pooled
 * prefabs. One frame later it moves the list to a section header. Offer updates rebuild only the
 * offers section. DisableView returns all packages to the pool and removes both subscriptions, so
 * they are active only between SetProperties and DisableView.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using TMPro;
using Zenject;

namespace Briletec
{
    public class ShopPopupProperties : IPopupProperties
    {
        /// <summary>
        /// Controls IsFullscreenPopup, the bottom back bar and what the back button does.
        /// </summary>
        public readonly bool IsFullscreen;
        /// <summary>
        /// Chooses the section scrolled to and is sent to tracking as its name.
        /// </summary>
        public readonly ShopSource Target;

        public ShopPopupProperties(bool isFullscreen, ShopSource target)
        {
            IsFullscreen = isFullscreen;
            Target = target;
        }
    }


    public class ShopPopupView : PopupView
    {
        public BottomBarBackPanelView BottomBarBackPanelView;
        public GameObject PackageList;
        public GameObject HeaderOffers;
        public GameObject HeaderFreeBoxes;
        public GameObject HeaderTackleBoxes;
        public GameObject HeaderHc;
        public GameObject HeaderSc;
        public GameObject PackageListOffers;
        public GameObject PackageListFreeBoxes;
        public GameObject PackageListTackleBoxes;
        public GameObject PackageListHc;
        public GameObject PackageListSc;

        [Inject] BackButtonSignal backButtonSignal;
        [Inject] ProductService productService;
        [Inject] ShopService shopService;
        [Inject] TimedShopOffersUpdatedSignal timedShopOffersUpdatedSignal;
        [Inject] TrackingService trackingService;

        ShopPopupProperties popupProperties;
        RectTransform packageListRectTransform;

        public ShopPopupView()
        {
        }

        private void Awake()
        {
            viewName = PopupNameEnum.ShopPopup.ToString();
        }

        public override void SetProperties(IPopupProperties properties)
        {
            popupProperties = (ShopPopupProperties)properties;

            uiModel.FullscreenDialogHeader = L10N.GetTextId("ShopPopup_Header");
            backButtonSignal.Listen(OnBackButton);
            timedShopOffersUpdatedSignal.Listen(OnTimedShopOffersUpdated);

            IsFullscreenPopup = popupProperties.IsFullscreen;
            BottomBarBackPanelView.gameObject.SetActive(popupProperties.IsFullscreen);

            FillLists();
            // JumpToPosition reads the list's size and header positions, which depend on the
            // packages just parented, so it runs a frame later.
            InvokeNextFrame(JumpToPosition);

            trackingService.TrackOpenShop(popupProperties.Target.ToString());
        }

        protected override void DisableView()
        {
            ClearLists();
            backButtonSignal.Unlisten(OnBackButton);
            timedShopOffersUpdatedSignal.Unlisten(OnTimedShopOffersUpdated);
        }

        void OnTimedShopOffersUpdated()
        {
            FillOfferList();
        }

        void JumpToPosition()
        {
            packageListRectTransform = PackageList.GetComponent<RectTransform>();
            // Reset to the top first, so sources not listed in the switch open at the top.
            packageListRectTransform.anchoredPosition = Vector2.zero;

            switch (popupProperties.Target)
            {
                case ShopSource.WIDGET_HC:
                case ShopSource.OUT_OF_HC:
                case ShopSource.PRIME_TIME:
                    packageListRectTransform.anchoredPosition = GetHeaderPosition(HeaderHc);
                    break;
                case ShopSource.WIDGET_SC:
                case ShopSource.OUT_OF_SC:
                    packageListRectTransform.anchoredPosition = GetHeaderPosition(HeaderSc);
                    break;
                case ShopSource.MORE_BAIT:
                case ShopSource.MORE_BAIT_SELECTION:
                case ShopSource.MORE_EQUIPMENT_PARTS:
                    packageListRectTransform.anchoredPosition = GetHeaderPosition(HeaderTackleBoxes);
                    break;
                default:
                    break;
            }
        }

        Vector2 GetHeaderPosition(GameObject header)
        {
            // pos is capped by max. Example: sizeDelta.y 4000 gives max 4000 - 1920 + 145 - 1 =
            // 2224. A header at y -1500 gives 1500 - 180 = 1320, used as is. One at y -3000 gives
            // 2820, capped to 2224.
            float max = packageListRectTransform.sizeDelta.y - 1920f + 145f - 1;
            float pos = header.GetComponent<RectTransform>().anchoredPosition.y * -1 - 180f;

            return new Vector2(0, Math.Min(max, pos));
        }

        void FillLists()
        {
            // Clearing first keeps a refill from adding entries beside the old ones.
            ClearLists();
            FillOfferList();

            // Free box, soft-currency and tackle-box packages are added unconditionally;
            // hard-currency packages and offers only when IsProductAvailable passes.
            foreach (string item in shopService.ShopPackageFreeList)
            {
                CreatePackage(productService.GetProductDefinitionById(item), PackageListFreeBoxes);
            }

            List<string> shopPackageHcList = shopService.GetShopPackageHcList();

            foreach (string item in shopPackageHcList)
            {
                if (productService.IsProductAvailable(item))
                {
                    CreatePackage(productService.GetProductDefinitionById(item), PackageListHc);
                }
            }

            foreach (string item in shopService.ShopPackageScList)
            {
                CreatePackage(productService.GetProductDefinitionById(item), PackageListSc);
            }

            foreach (string item in shopService.ShopPackageTackleBoxList)
            {
                CreatePackage(productService.GetProductDefinitionById(item), PackageListTackleBoxes);
            }
        }

        void FillOfferList()
        {
            // Returns only the offers section to the pool, so an offer update leaves the other
            // sections untouched.
            objectPool.ReturnAllPooledClildren(PackageListOffers);

            foreach (ShopOfferVO item in shopService.RunningShopOffers)
            {
                if (productService.IsProductAvailable(item.ProductDefinition))
                {
                    CreateOfferPackage(item, PackageListOffers);
                }
            }

            // The header follows the number of running offers before the availability filter, not
            // the number of rows created.
            HeaderOffers.SetActive(shopService.RunningShopOffers.Count > 0);
        }

        void ClearLists()
        {
            objectPool.ReturnAllPooledClildren(PackageListOffers);
            objectPool.ReturnAllPooledClildren(PackageListFreeBoxes);
            objectPool.ReturnAllPooledClildren(PackageListHc);
            objectPool.ReturnAllPooledClildren(PackageListSc);
            objectPool.ReturnAllPooledClildren(PackageListTackleBoxes);
        }

        void CreatePackage(ProductDefinition productDefinition, GameObject parent)
        {
            string prefabName = GetPrefabName(productDefinition);
            GameObject packageGO = objectPool.GetPooledObject("ui", prefabName);
            packageGO.transform.SetParent(parent.transform, false);
            // GetComponent with the base type finds whichever subclass the prefab carries, and the
            // virtual RefreshItem draws that kind.
            BaseShopPackageView shopPackageView = packageGO.GetComponent<BaseShopPackageView>();
            shopPackageView.SetProperties(productDefinition);
        }

        void CreateOfferPackage(ShopOfferVO shopOfferVO, GameObject parent)
        {
            // Offers use one fixed prefab and their own view type, not the base package view.
            GameObject packageGO = objectPool.GetPooledObject("ui", "ShopPackageOffer");
            packageGO.transform.SetParent(parent.transform, false);
            ShopPackageOfferView shopPackageView = packageGO.GetComponent<ShopPackageOfferView>();
            shopPackageView.SetProperties(shopOfferVO);
        }

        string GetPrefabName(ProductDefinition productDefinition)
        {
            // Checked in order, and the first id fragment found wins, so an id containing several
            // fragments takes the earliest branch; with no match null is returned.
            string prefabName = null;

            if (productDefinition.ProductId.Contains(ProductIds.REAL_MONEY_PACKAGE_ID))
            {
                prefabName = "ShopPackageCurrencyRealMoney";
            }
            else if (productDefinition.ProductId.Contains(ProductIds.LOCAL_PACKACGE_VIDEO_HC))
            {
                prefabName = "ShopPackageHcVideo";
            }
            else if (productDefinition.ProductId.Contains(ProductIds.LOCAL_PACKAGE_TACKLE_BOX_ID))
            {
                prefabName = "ShopPackageTackleBox";
            }
            else if (productDefinition.ProductId.Contains(ProductIds.LOCAL_PACKAGE_SC_ID))
            {
                prefabName = "ShopPackageCurrency";
            }
            else if (productDefinition.ProductId.Contains(ProductIds.LOCAL_PACKAGE_TIMER_ID))
            {
                prefabName = "ShopPackageFreeBox";
            }

            return prefabName;
        }

        void OnBackButton()
        {
            // Fullscreen closes the popup; otherwise it opens the current home screen without
            // calling Close here.
            if (popupProperties.IsFullscreen)
            {
                Close();
            }
            else
            {
                openScreenSignal.Fire(new OpenScreenSignal.Parameter(uiModel.CurrentHomeScreen, null));
            }
        }
    }
}
