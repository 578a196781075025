/*
 * Records a booster use on the gameplay model, consumes the booster through BoosterService and
 * tracks it by the enum name of its type.
 */
using Zenject;

namespace Briletec
{
    public class UseBoosterSignal : Signal<UseBoosterSignal.Parameter, UseBoosterSignal>
    {
        public class Parameter
        {
            public readonly BoosterType BoosterType;
            
            public Parameter(BoosterType boosterType)
            {
                this.BoosterType = boosterType;
            }
        }
    }

    public class UseBoosterHandler
    {
        [Inject]
        private GameplayModel gameplayModel;

        [Inject]
        private BoosterService boosterService;
        
        [Inject]
        private TrackingService trackingService;

        public void Execute(UseBoosterSignal.Parameter parameter)
        {
            gameplayModel.CountBoosterUse(parameter.BoosterType);
            
            boosterService.ConsumeBooster(parameter.BoosterType);
            
            // ToString yields the enum member name, so renaming a BoosterType member changes the
            // tracked values.
            trackingService.TrackUseBooster(parameter.BoosterType.ToString());
        }
    }
}
