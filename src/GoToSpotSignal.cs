/*
 * Zenject signal carrying the SpotVO to enter; its Handler makes that spot active on the gameplay
 * model and then opens the gameplay screen, so the spot is set before the screen opens.
 */
using Zenject;

namespace Briletec
{
    public class GoToSpotSignal : Signal<SpotVO, GoToSpotSignal>
    {
        public class Handler
        {
            [Inject]
            private GameplayModel gameplayModel;
            [Inject]
            private OpenScreenSignal openScreenSignal;

            public void Execute(SpotVO spotVO)
            {
                gameplayModel.ActiveSpotVO = spotVO;
                openScreenSignal.Fire(new OpenScreenSignal.Parameter(ScreenNameEnum.GameplayScreen, null));
            }
        }
    }

}
