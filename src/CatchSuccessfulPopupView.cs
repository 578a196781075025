/*
 * Shows the result popup after a fish is caught. SetProperties reads the caught fish item from
 * CatchSuccessfulPopupProperties, fills the name, image, rarity, size category and XP and SC
 * reward texts, and animates the size count-up and the badge reveals with DOTween. It also stores
 * the properties, which InitShare, OnShareButton and Close read later, so those calls rely on
 * SetProperties having run first. Closing the popup fires CatchFishSignal with the same fish item
 * after the base close has run.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
 
namespace Briletec
{
    public class CatchSuccessfulPopupProperties : IPopupProperties
    {
        public FishLevelItem FishLevelItem;

        public CatchSuccessfulPopupProperties (FishLevelItem fishLevelItem)
        {
            FishLevelItem = fishLevelItem;
        }
    }

    public class CatchSuccessfulPopupView : PopupView
    {
        public Image HighlightImage;
        public Image FishNameBachgroundImage;
        public TextMeshProUGUI FishNameText;
        public TextMeshProUGUI SizeText;
        public TextMeshProUGUI ScAmount;
        public TextMeshProUGUI XpAmount;
        public Image RarityStarsImage;
        public Image FishImage;
        public Image SizeCategoryImage;
        public Image BadgeBoss;
        public Image BadgeRecord;
        public Image BadgeNew;
        public Image BadgeCOTD;
        public Button OkButton;
        public GameObject ShareContainer;
        public Image ShareEnvironmentImage;
        public Image ShareFishImage;
        public Button ShareButton;
        
        [Inject] private FishService fishService;
        [Inject] private CatchFishSignal catchFishSignal;
        [Inject] private TimedQuestService timedQuestService;
        [Inject] private ShareView shareView;
        [Inject] private PlayerService playerService;

        
        private float fishSize;
        private CatchSuccessfulPopupProperties popupProperties;


        /// <summary>
        /// The setter also rewrites SizeText. Because of this, the DOTween.To on FishSize further
        /// down redraws the displayed size on every tween step.
        /// </summary>
        private float FishSize
        {
            get { return fishSize; }
            set
            {
                fishSize = value;
                SizeText.text = stringFactory.GetFishSizeString(fishSize);
            }
        }

        private void Awake()
        {
            viewName = PopupNameEnum.CatchSuccessfulPopup.ToString();

            OkButton.onClick.AddListener(Close);
            ShareButton.onClick.AddListener(OnShareButton);
        }

        public override void SetProperties(IPopupProperties properties)
        {
            popupProperties = (CatchSuccessfulPopupProperties) properties;

            soundService.StopAllMusic();
            soundService.PlaySfx(SoundId.GP_Win);

            var fishLevelItem = popupProperties.FishLevelItem;
            var fishVo = fishLevelItem.FishVO;
            // A CatchCounter of zero is treated as the first catch. It drives both the
            // black-to-white image reveal and the New badge.
            var isFirstCatch = fishVo.CatchCounter == 0;
            // The record size is looked up through FishService by definition id. The comparison is
            // strict, so a catch that only ties the stored record does not count as a new record.
            bool isNewRecord = fishService.GetFish(fishLevelItem.FishVO.Definition.Id).RecordSize < fishLevelItem.Size;
            bool isBoss = fishVo.Rarity == RarityEnum.SUPREME;
            bool isDailyChallenge = timedQuestService.GetDailyChallangeFishIds().Contains(fishVo.Definition.Id);

            FishNameText.text = stringFactory.GetItemName(fishVo, true);
            FishNameText.color = RarityColor.GetTextColorDark(fishVo.Rarity);
            FishNameBachgroundImage.color = RarityColor.GetBackgroundColor(fishVo.Rarity);

		    FishImage.sprite = iconFactory.CreateItemIcon(fishVo);

            RarityStarsImage.sprite = iconFactory.CreateRarityStarsRound(fishVo.Rarity);

            HighlightImage.color = RarityColor.GetBackgroundColor(fishVo.Rarity);
            
            // Fish
		    FishImage.color = isFirstCatch ? Color.black : Color.white;
		    // On a first catch the fish starts as a black silhouette and fades to white over one
		    // second. On any other catch it is shown white at once.
		    if (isFirstCatch)
		    {
		        FishImage.DOColor(Color.white, 1);
		    }

		    // The size is reset to 0 so that each opening counts up from zero to the caught size
		    // over 1.2 s with an InCirc ease.
		    FishSize = 0;
		    
            DOTween.To(() => FishSize, x => FishSize = x, fishLevelItem.Size, 1.2f)
                    .SetEase(Ease.InCirc);

		    // The record badge is activated at 1.2 s, when the size count-up ends, and bounces
		    // from 1.5x scale down to 1x. The SetActive(false) below runs right after this setup,
		    // so the badge stays hidden until the delayed callback fires.
		    if (isNewRecord)
		    {
		        DOTween.Sequence()
		            .AppendInterval(1.2f)
		            .OnComplete(() => BadgeRecord.gameObject.SetActive(true));
		        BadgeRecord.transform.localScale = Vector3.one * 1.5f;
		        BadgeRecord.transform.DOScale(Vector3.one, 1).SetEase(Ease.OutBounce).SetDelay(1.2f);
		    }

            SizeCategoryImage.sprite = iconFactory.CreateFishSizeCategoryIcon(popupProperties.FishLevelItem.FishSizeCategory);
            XpAmount.text = popupProperties.FishLevelItem.FishVO.GetXpGain(popupProperties.FishLevelItem.FishSizeCategory).ToString();
            ScAmount.text = popupProperties.FishLevelItem.FishVO.GetScValue(popupProperties.FishLevelItem.FishSizeCategory).ToString();

            // Every badge is hidden first. Each badge that applies is turned back on later by a
            // delayed callback.
            BadgeBoss.gameObject.SetActive(false);
            BadgeNew.gameObject.SetActive(false);
            BadgeCOTD.gameObject.SetActive(false);
            BadgeRecord.gameObject.SetActive(false);

            InitShare();

		    // badgeCount numbers the badges that are shown, which staggers their delays. If boss,
		    // first catch and daily challenge all apply, the delays are 0.9, 1.1 and 1.3 s. If
		    // only the daily challenge applies, it gets count 1 and appears at 0.9 s.
		    int badgeCount = 0;
            if (isBoss)
            {
                badgeCount++;
                ShowBadge(BadgeBoss, badgeCount);
            }

            if (isFirstCatch)
            {
                badgeCount++;
                ShowBadge(BadgeNew, badgeCount);
            }

		    if (isDailyChallenge)
		    {
		        badgeCount++;
                ShowBadge(BadgeCOTD, badgeCount);
            }
        }

        private void InitShare()
        {
            // The share area is hidden while IsBelowLevel2 is true. The polaroid images below are
            // still filled either way.
            ShareContainer.SetActive(!playerService.IsBelowLevel2());

            var fishLevelItem = popupProperties.FishLevelItem;
            ShareEnvironmentImage.sprite = iconFactory.CreatePolaroidBackground(fishLevelItem.FishVO.Definition.EnvironmentCategory);
            ShareFishImage.sprite = iconFactory.CreateItemIcon(fishLevelItem.FishVO);
        }

        private void OnShareButton()
        {
            shareView.ShareFish(popupProperties.FishLevelItem, null);
        }

        /// <summary>
        /// The delay is 0.7 + count * 0.2 seconds, so count 2 gives 1.1 s. Both the activation and
        /// the bounce from 1.5x scale to 1x wait that long.
        /// </summary>
        private void ShowBadge(Image badgeImage, int count)
        {
            var delay = 0.7f + count * 0.2f;
            
            DOTween.Sequence()
                .AppendInterval(delay)
                .OnComplete(() => badgeImage.gameObject.SetActive(true));
            badgeImage.transform.localScale = Vector3.one * 1.5f;
            badgeImage.transform.DOScale(Vector3.one, 1).SetEase(Ease.OutBounce).SetDelay(delay);
        }
        
        /// <summary>
        /// Spins the highlight 25 degrees per second. Multiplying by deltaTime keeps the speed the
        /// same at any frame rate.
        /// </summary>
        private void Update()
        {
            HighlightImage.transform.Rotate(Vector3.back, 25 * Time.deltaTime);
        }

        /// <summary>
        /// Fires the catch signal with the popup's fish item after the base close has run. This
        /// depends on SetProperties having set popupProperties.
        /// </summary>
        public override void Close()
        {
            base.Close();

            catchFishSignal.Fire(new CatchFishSignal.Parameter(popupProperties.FishLevelItem, true, false));
        }
    }
}
