/*
 * Places the gameplay camera over the tile board, either snapped into place or moved with a
 * DOTween tween. It zooms in on one tile for catch mode and back out to the full board. Positions
 * are set on CameraContainer while the tilt is set on Camera, and every placement resets that tilt
 * to 70 degrees about x. Zooming in or out also fires a fullscreen fade whose duration matches the
 * tween.
 */
namespace Briletec.Grid
{
    using DG.Tweening;
    using Briletec.Definition;
    using UnityEngine;
    using Zenject;
    
    public class GridCamera : GameSceneCamera
    {
        [Inject] private FullscreenFadeSignal fullscreenFadeSignal;

        public GameObject CameraContainer;

        public void ShowFullBoard(int columns, int rows)
        {
            Vector3 cameraPosition = this.GetCameraFullBoardPosition(columns, rows);
            this.SetCamera(cameraPosition);
        }

        public void ShowFullBoardWithTween(int columns, int rows, float tweenTime)
        {
            Vector3 cameraPosition = this.GetCameraFullBoardPosition(columns, rows);
            this.TweenCamera(cameraPosition, tweenTime, null);
        }

        private Vector3 GetCameraFullBoardPosition(int columns, int rows)
        {
            // Aims at the board centre. For 8 columns, x is 8/2 - 0.5 = 3.5, midway between tiles
            // 0 and 7.
            return this.GetCameraPositionForTilePosition((columns / 2.0f) - 0.5f, (rows / 2.0f) - 0.5f, 7.2f);
        }

        private Vector3 GetCameraPositionForTilePosition(float x, float y, float height)
        {
            // Tile row y maps to world z = -y. The camera sits 0.4 * height further back, which is
            // 2.88 units at height 7.2, so the tilted camera stands behind the tile instead of
            // directly over it.
            return new Vector3(x, height, (-y) - (height * 0.4f));
        }

        private void TweenCamera(Vector3 position, float time, DG.Tweening.TweenCallback callback)
        {
            this.Camera.transform.rotation = Quaternion.Euler(70, 0, 0);
            this.CameraContainer.transform.DOMove(position, time).OnComplete(callback);
        }

        private void SetCamera(Vector3 position)
        {
            this.Camera.transform.rotation = Quaternion.Euler(70, 0, 0);
            this.CameraContainer.transform.position = position;
        }

        public void ZoomInCatchMode(Vector2 pos, DG.Tweening.TweenCallback callback)
        {
            this.fullscreenFadeSignal.Fire(new FullscreenFadeSignal.Parameter(FaderView.FadeDirection.In, 0.6f));
            Vector3 zoomCameraPosition = this.GetCameraPositionForTilePosition(pos.x, pos.y + 0.5f, 4.0f);

            this.TweenCamera(zoomCameraPosition, 0.6f, callback);
        }

        public void ZoomOutCatchMode(int columns, int rows)
        {
            this.fullscreenFadeSignal.Fire(new FullscreenFadeSignal.Parameter(FaderView.FadeDirection.Out, 0.5f));
            this.ShowFullBoardWithTween(columns, rows, 0.5f);
        }
    }
}
