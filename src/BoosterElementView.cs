/*
 * A clickable booster slot in gameplay. SetProperties stores the booster and sets its icon, and
 * RefreshView derives every visible part from the booster's Amount and from
 * gameplayModel.IsBoosterUsable. Booster-updated signals for the same type trigger a refresh. A
 * click on a booster that isn't usable shows an overlay text. Otherwise, with stock left it fires
 * the use signal, and with none it pauses the fight and opens the buy popup.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
    public class BoosterElementView : UIView, IPointerClickHandler
    {
        public GameObject Container;
        public Image BoosterImage;
        public Image AddMoreImage;
        public GameObject BoosterCountContainer;
        public TextMeshProUGUI BoosterCountText;

        [Inject]
        private GameplayModel gameplayModel;

        [Inject]
        private UseBoosterSignal useBoosterSignal;

        [Inject]
        private BoosterUpdatedSignal boosterUpdatedSignal;

        [Inject]
        private PauseCatchFightSignal pauseCatchFightSignal;

        [Inject]
        private ShowOverlayTextSignal showOverlayTextSignal;

        private BoosterVO boosterVO;

        public void Awake()
        {
            // Listened in Awake and unlistened only in OnDestroy, so updates keep arriving while the
            // view is disabled.
            boosterUpdatedSignal.Listen(OnBoosterUpdated);
        }

        public void OnDestroy()
        {
            boosterUpdatedSignal.Unlisten(OnBoosterUpdated);
        }

        /// <summary>
        /// Must run before any booster update arrives or a click happens, since both read the
        /// stored boosterVO.
        /// </summary>
        public void SetProperties(BoosterVO boosterVO)
        {
            this.boosterVO = boosterVO;
            BoosterImage.sprite = iconFactory.CreateItemIcon(this.boosterVO);

            RefreshView();
        }

        protected override void DisableView()
        {
        }

        /// <summary>
        /// Signals for every booster type arrive here and only the matching type refreshes.
        /// RefreshView reads the stored boosterVO, not the one passed in.
        /// </summary>
        private void OnBoosterUpdated(BoosterVO boosterVO)
        {
            if (this.boosterVO.BoosterType == boosterVO.BoosterType)
            {
                RefreshView();
            }
        }

        public void RefreshView()
        {
            // Example: Amount 0 and usable shows the add-more icon and hides the count. Amount 3
            // shows the count "3" and hides add-more. When not usable, the icon drops to 30%
            // alpha.
            AddMoreImage.gameObject.SetActive(boosterVO.Amount == 0 && gameplayModel.IsBoosterUsable(boosterVO.BoosterType));
            BoosterCountContainer.gameObject.SetActive(boosterVO.Amount > 0);
            BoosterCountText.text = L10N.FormatNumber(boosterVO.Amount);
            BoosterImage.color = BoosterImage.color.SetAlpha(gameplayModel.IsBoosterUsable(boosterVO.BoosterType) ? 1f : 0.3f);
            Container.SetActive(boosterVO.IsUnocked);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Usability is checked first, so an unusable booster shows the overlay text even when
            // stock remains.
            if (!gameplayModel.IsBoosterUsable(boosterVO.BoosterType))
            {
                showOverlayTextSignal.Fire(new ShowOverlayTextSignal.Parameter(L10N.GetTextId("OverlayText_OnlyOneBoosterPerMatch"), Color.red));
                return;
            }

            if (boosterVO.Amount > 0)
            {
                useBoosterSignal.Fire(new UseBoosterSignal.Parameter(boosterVO.BoosterType));
            }
            else
            {
                // With no stock, the pause signal fires before the purchase popup opens.
                soundService.PlaySfx(SoundId.UI_Generic);

                pauseCatchFightSignal.Fire(new PauseCatchFightSignal.Parameter(true));
                // Both case groups open the same buy popup for the booster type. Any other type
                // opens no popup after the pause signal.
                switch (boosterVO.BoosterType)
                {
                    case BoosterType.SONAR:
                    case BoosterType.DYNAMITE:
                        openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.BuyBoosterPopup, new BuyBoosterPopupProperties(boosterVO.BoosterType)));
                        break;
                    case BoosterType.SUPERPULL:
                    case BoosterType.SLOWMO:
                        openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.BuyBoosterPopup, new BuyBoosterPopupProperties(boosterVO.BoosterType)));
                        break;
                }
            }
        }
    }
}
