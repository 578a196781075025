/*
 * Base for tutorial lessons that move through LessonStep values. ChangeLessonStep closes the
 * tutorial character and gameplay-blocker overlays, stores and tracks the new step, then calls the
 * OnLessonStepChanged hook. Subclasses can reopen the character panel from that hook with
 * ShowTutorialPanel.
 */
using UnityEngine;
using Zenject;

namespace Briletec
{
    public abstract class AbstractLesson
    {
        [Inject] protected DiContainer diContainer;
        [Inject] protected LessonService lessonService;
        [Inject] protected OpenOverlaySignal openOverlaySignal;
        [Inject] protected CloseOverlaySignal closeOverlaySignal;
        [Inject] TrackingService trackingService;

        public LessonStep CurrentLessonStep { get; protected set; }

        public virtual bool CanBeActivated()
        {
            return true;
        }
        
        public void ChangeLessonStep(LessonStep lessonStep)
        {
            closeOverlaySignal.Fire(new CloseOverlaySignal.Parameter(OverlayNameEnum.TutorialCharOverlay));
            closeOverlaySignal.Fire(new CloseOverlaySignal.Parameter(OverlayNameEnum.TutorialGameplayBlockerOverlay));

            CurrentLessonStep = lessonStep;
            Debug.Log("CurrentLessonStep " + CurrentLessonStep);
            trackingService.TrackLessonStep(CurrentLessonStep);
            
            // The hook runs last, after both overlays are closed and the step is tracked, so an
            // override sees the new CurrentLessonStep and any overlay it opens stays open.
            OnLessonStepChanged();
        }

        protected virtual void OnLessonStepChanged()
        {
        }

        protected void ShowTutorialPanel()
        {
            openOverlaySignal.Fire(new OpenOverlaySignal.Parameter(OverlayNameEnum.TutorialCharOverlay));
        }
    }
}
