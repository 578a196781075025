/*
 * Starts the catch-mode camera entry: it fires a fullscreen fade signal, snaps the camera to a
 * fixed start point, and tweens it to a fixed end point over 0.7 seconds.
 */
using DG.Tweening;
using UnityEngine;
using Zenject;

namespace Briletec
{
    public class CatchModeCamera : GameSceneCamera
    {
        [Inject]
        private FullscreenFadeSignal fullscreenFadeSignal;

        public void StartZoomIn()
        {
            fullscreenFadeSignal.Fire
                (new FullscreenFadeSignal.Parameter
                (FaderView.FadeDirection.Out, 0.7f));
            transform.position = new Vector3(-5.14f, 9.19f, 14.38f);
            transform.DOMove(new Vector3(-3.69f, 6.63f, 12.3f), 0.7f);
        }
    }
}
