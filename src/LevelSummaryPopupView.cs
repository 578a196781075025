/*
 * Shows the end-of-level summary: a row per fish from the gameplay model, the XP and SC earned and
 * a bonus item, and pays these out when the player confirms. SetProperties works out the run
 * result and lays out the screen, and a delayed tween then reveals the bonus or no-bonus text. The
 * player either taps OK, which grants rewards at once, or requests the double-reward product,
 * whose successful grant signal doubles the shown amounts and grants after a 1.2 s shake.
 * GrantLevelRewards closes the popup and fires either the restart signal or the close-spot signal.
 */
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
    public class LevelSummaryPopupView : PopupView
    {
        public TextMeshProUGUI TitleText;

        public GameObject ResultList;

        public GameObject BonusLayer;
        public TextMeshProUGUI BonusItemCountText;
        public ItemIconWidget BonusItemIconWidget;
        public TextMeshProUGUI NoBonusText;

        public TextMeshProUGUI AmountXP;
        public TextMeshProUGUI AmountSC;

        public Button BonusItemInfoButton;
        
        public Button OkButton;
        public Button OkButtonCenter;
        public Button DoubleRewardButton;
        
        [Inject]
        private EquipmentService equipmentService;

        [Inject]
        private InitSpotSignal initSpotSignal;

        [Inject]
        private GameplayModel gameplayModel;

        [Inject]
        private CloseSpotSignal closeSpotSignal;

        [Inject]
        private ProductService productService;

        [Inject]
        private BuyProductSignal buyProductSignal;
        
        [Inject]
        private ProductGrantedSignal productGrantedSignal;

        [Inject]
        private PlayerService playerService;

        [Inject]
        private TimedQuestObserverService timedQuestObserverService;
        
        [Inject]
        private AchievementObserverService achievementObserverService;

        [Inject]
        private TrackingService trackingService;

        [Inject] 
        private CheckRatetingPopupDisplaySignal checkRatetingPopupDisplaySignal;

        [Inject]
        private TimedQuestService timedQuestService;

        /// <summary>
        /// Product behind the double-reward button; its product id is what OnProductGranted filters
        /// on.
        /// </summary>
        private ProductDefinition productDoubleReward;

        private LevelSummaryPopupProperties popupProperties;

        /// <summary>
        /// Set only by a successful double-reward grant; GrantLevelRewards turns it into a
        /// multiplier of 2.
        /// </summary>
        private bool doubleReward;

        private bool wasPerfectRun;

        private int caughtFish;

        /// <summary>
        /// Caught fish divided by all fish, e.g. 3 of 4 gives 0.75; sent to tracking and used for
        /// the rating check.
        /// </summary>
        private float successRate;

        private void Awake()
        {
            viewName = PopupNameEnum.LevelSummaryPopup.ToString();
            CloseOnTapOnBackground = false;

            OkButton.onClick.AddListener(OnOkButton);
            OkButtonCenter.onClick.AddListener(OnOkButton);
            DoubleRewardButton.onClick.AddListener(OnDoubleRewardButton);

            BonusItemInfoButton.onClick.AddListener(OnBonusItemInfoButton);
        }

        public override void SetProperties(IPopupProperties properties)
        {
            popupProperties = (LevelSummaryPopupProperties) properties;
            productDoubleReward = productService.GetProductDefinitionById(ProductIds.LOCAL_PACKACGE_VIDEO_DOUBLE_LEVEL_REWARD);
            // Paired with the Unlisten in DisableView.
            productGrantedSignal.Listen(OnProductGranted);

            // Cleared on every setup so a doubling from a previous showing does not carry over.
            doubleReward = false;

            // Caught fish come first (true sorts above false when descending), each group in
            // ascending rarity; the row index later sets the reveal delay, so caught rows get the
            // smallest delays.
            var resultList = gameplayModel.Level.FishLevelItems.OrderByDescending(f => f.WasCatchSuccessfull).ThenBy(f => f.FishVO.Rarity).ToList();
            
            var fishCount = resultList.Count;
            caughtFish = resultList.Count(f => f.WasCatchSuccessfull);
            
            successRate = (float) caughtFish / fishCount;
            // With no fish at all, caught and total are both zero, so the run counts as perfect.
            wasPerfectRun = caughtFish == fishCount;

            // A perfect run also notifies the timed-quest and achievement observers, once per
            // setup.
            if (wasPerfectRun)
            {
                timedQuestObserverService.OnPerfectRun();
                achievementObserverService.OnPerfectRun();
                TitleText.text = L10N.GetTextId("LevelSummaryPopup_Title_Perfect");
            }
            else
                TitleText.text = L10N.GetTextId(caughtFish == 0 ? "LevelSummaryPopup_Title_Nothing" : "LevelSummaryPopup_Title_WellDone");

            // Rows from a previous showing go back to the pool before new ones are taken.
            objectPool.ReturnAllPooledClildren(ResultList);

            for (int i = 0; i < resultList.Count; i++)
            {
                var levelItem = resultList[i];

                var listItem = objectPool.GetPooledObject("ui", "LevelSummaryItem");
                listItem.transform.SetParent(ResultList.transform, false);
                var itemView = listItem.GetComponent<LevelSummaryItemView>();
                
                // Shows the daily-challenge badge when this fish's definition id is among the
                // daily challenge fish ids.
                var isCOTD = timedQuestService.GetDailyChallangeFishIds().Contains(levelItem.FishVO.Definition.Id);

                itemView.SetProperties(levelItem, levelItem.WasCatchSuccessfull, isCOTD, i);
            }

            AmountXP.text = L10N.FormatNumber(gameplayModel.XpCounter);
            AmountSC.text = L10N.FormatNumber(gameplayModel.ScCounter);
            // Both bonus texts stay hidden until ShowBonusLayer runs after the delay.
            BonusLayer.SetActive(false);
            NoBonusText.gameObject.SetActive(false);
            BonusItemIconWidget.SetItem(equipmentService.GetEquipment(gameplayModel.BonusEquipmentId), true);
            BonusItemCountText.text = L10N.GetTextId("Common_Amount", gameplayModel.BonusEquipmentCount);
            
            // White undoes the green that a doubled result leaves on these texts.
            BonusItemCountText.color = Color.white;
            AmountXP.color = Color.white;
            AmountSC.color = Color.white;

            UpdateVideoButton();

            // Waits 0.2 s per caught fish plus 0.5 s before revealing the bonus area, e.g. 3
            // caught fish give 1.1 s.
            DOTween.Sequence().AppendInterval(caughtFish * 0.2f + 0.5f).OnComplete(ShowBonusLayer);
        }

        protected override void DisableView()
        {
            productGrantedSignal.Unlisten(OnProductGranted);
        }

        private void ShowBonusLayer()
        {
            // Players below level 2 see neither bonus text, matching GrantLevelRewards, which also
            // gives them no bonus item.
            if(playerService.IsBelowLevel2())
                return;

            BonusLayer.SetActive(wasPerfectRun); 
            NoBonusText.gameObject.SetActive(!wasPerfectRun);
        }

        private void UpdateVideoButton()
        {
            
            // Offered only when the product is available and at least one fish was caught; when
            // offered, the side OK button sits beside it, otherwise the centred OK button is shown
            // alone.
            var showVideoRewardButton = productService.IsProductAvailable(productDoubleReward) && caughtFish > 0;

            if (playerService.IsBelowLevel2()) showVideoRewardButton = false;
            
            DoubleRewardButton.gameObject.SetActive(showVideoRewardButton);
            OkButton.gameObject.SetActive(showVideoRewardButton);
            OkButtonCenter.gameObject.SetActive(!showVideoRewardButton);
        }

        private void OnProductGranted(ProductGrantedSignal.Parameter parameter)
        {
            // The grant signal is shared, so grants of other products are ignored.
            if(parameter.ProductDefinition.ProductId != productDoubleReward.ProductId)
                return;

            if (parameter.Success)
            {
                // Both OK buttons are hidden so rewards cannot be granted a second time while the
                // 1.2 s shake plays; the tween below then calls GrantLevelRewards.
                OkButton.gameObject.SetActive(false);
                OkButtonCenter.gameObject.SetActive(false);
                doubleReward = true;
                BonusItemCountText.text = L10N.GetTextId("Common_Amount", gameplayModel.BonusEquipmentCount * 2);
                AmountXP.text = L10N.FormatNumber(gameplayModel.XpCounter * 2);
                AmountSC.text = L10N.FormatNumber(gameplayModel.ScCounter * 2);
                
                BonusItemCountText.color = Color.green;
                AmountXP.color = Color.green;
                AmountSC.color = Color.green;
                
                BonusItemCountText.transform.DOShakeRotation(1.2f, new Vector3(0f, 0f, 30f));
                AmountXP.transform.DOShakeRotation(1.2f, new Vector3(0f, 0f, 30f));
                AmountSC.transform.DOShakeRotation(1.2f, new Vector3(0f, 0f, 30f));

                DOTween.Sequence().PrependInterval(1.2f).OnComplete(GrantLevelRewards);
            }
            else
            {
                // On failure the buttons are laid out again, which can bring back the
                // double-reward button the click had hidden.
                UpdateVideoButton();
            }
        }
        
        private void OnDoubleRewardButton()
        {
            // Hidden at once so the purchase cannot be started again while it is pending.
            DoubleRewardButton.gameObject.SetActive(false);
            buyProductSignal.Fire(productDoubleReward);
        }    

        private void OnOkButton() { GrantLevelRewards(); }

        private void GrantLevelRewards()
        {
            var multiplicator = doubleReward ? 2 : 1;
            
            // The bonus item is paid only under the same condition that shows BonusLayer, and the
            // model's bonus fields are then zeroed.
            if (wasPerfectRun && !playerService.IsBelowLevel2())
            {
                var bonusEquipmentAmount = gameplayModel.BonusEquipmentCount * multiplicator;
                equipmentService.ChangeEquipmentAmount(gameplayModel.BonusEquipmentId, bonusEquipmentAmount);
                gameplayModel.BonusEquipmentId = 0;
                gameplayModel.BonusEquipmentCount = 0;
            }
            
            var xpReward = gameplayModel.XpCounter * multiplicator;
            // XpCounter is zeroed before the gain call; the reward is the counter times the
            // multiplier, e.g. 40 XP doubled gives 80.
            gameplayModel.XpCounter = 0;
            gameplayModel.GainXPInLevel(xpReward);
            
            // SC is credited here only on a doubled run, once more at the plain ScCounter value;
            // tracking still reports ScCounter times the multiplier.
            if(doubleReward)
                gameplayModel.GainSCInSpot(gameplayModel.ActiveSpotVO, gameplayModel.ScCounter);
            
            trackingService.TrackRunEnd(gameplayModel.ActiveSpotVO.Definition.Id, successRate, xpReward, gameplayModel.ScCounter * multiplicator, doubleReward);
            
            // The popup closes before the follow-up signals fire.
            Close();
            
            if(popupProperties.RestartLevel)
                initSpotSignal.Fire();
            else
                closeSpotSignal.Fire();

            // Strictly above half: 2 of 3 caught (0.67) fires the rating check, 1 of 2 (0.5) does
            // not.
            if (successRate > 0.5f)
                checkRatetingPopupDisplaySignal.Fire();
        }
        
        private void OnBonusItemInfoButton()
        {
            soundService.PlaySfx(SoundId.UI_Generic);
            openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.ConsumablesInfoPopup, new ConsumablesInfoPopupPropoerties(equipmentService.GetEquipment(gameplayModel.BonusEquipmentId))));
        }
    }
}
