/*
 * Starts a cast when at least one energy is available. It spends one energy and uses up one bait
 * unless the bait is unlimited. It then counts the play on the active spot, checks lessons and
 * opens the start-minigame popup with the equipment set for the spot's environment. With zero
 * energy it opens the refill energy popup instead.
 */
using Zenject;

namespace Briletec
{
    public class StartCastMiniGameSignal : Signal<StartCastMiniGameSignal>
    {
    }

    public class StartCastMiniGameHandler
    {
        [Inject]
        private OpenPopupSignal openPopupSignal;

        [Inject]
        private GameplayModel gameplayModel;

        [Inject]
        private EquipmentService equipmentService;

        [Inject]
        private CurrencyService currencyService;
        
        [Inject]
        private TimedQuestObserverService timedQuestObserverService;

        [Inject]
        private LessonService lessonService;
        
        public void Execute()
        {
            var energy = currencyService.GetCurrency(CurrencyType.ENERGY);
            if (energy.Amount > 0)
            {
                // Goes through CurrencyService, so the change is saved and the energy refill clock
                // starts or is extended.
                currencyService.RemoveCurrency(CurrencyType.ENERGY, 1);

                var equipmentSet = equipmentService.GetEquipmentSetForEnvironment(gameplayModel.ActiveSpotVO.Definition.EnvironmentCategory);

                var baitVO = equipmentSet.GetConsumableVO(EquipmentTypeEnum.BAIT);
                // Unlimited bait is neither reduced nor reported to the timed quest observer.
                if (!baitVO.Definition.IsUnlimited)
                {
                    equipmentService.ChangeEquipmentAmount(baitVO.Definition.Id, -1);
                    timedQuestObserverService.OnUseBait();
                }
                
                gameplayModel.ActiveSpotVO.CountPlay();
                
                lessonService.CheckLessons();
                
                openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.SpotStartMinigamePopup, new SpotStartMinigamePopupProperties(equipmentSet)));
            }
            else
            {
                openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.RefillEnergyPopup, new RefillEnergyPopupProperties(true)));
            }
        }

    }
}
