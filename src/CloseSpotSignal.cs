/*
 * Parameterless Zenject signal whose Handler leaves the active spot. It clears the spot and level
 * from the gameplay model, opens the map screen and, if a spot was active, centers the map on it.
 */
using Zenject;

namespace Briletec
{
    public class CloseSpotSignal : Signal<CloseSpotSignal>
    {
        public class Handler
        {
            [Inject]
            private GameplayModel gameplayModel;
            [Inject]
            private OpenScreenSignal openScreenSignal;
            [Inject]
            private CenterSpotSignal centerSpotSignal;

            public void Execute()
            {
                // The spot is captured before being cleared so its id is still available for
                // centering afterwards.
                SpotVO closedSpotVO = gameplayModel.ActiveSpotVO;
                gameplayModel.ActiveSpotVO = null;
                gameplayModel.Level = null;

                openScreenSignal.Fire(new OpenScreenSignal.Parameter(ScreenNameEnum.MapScreen, null));

                // Closing with no active spot still opens the map but centers nothing.
                if (closedSpotVO != null)
                {
                    centerSpotSignal.Fire(new CenterSpotSignal.Parameter(closedSpotVO.Definition.Id));
                }
            }
        }
    }
}
