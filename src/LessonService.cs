/*
 * Keeps the tutorial lessons, runs at most one at a time and remembers which lesson types are done
 * across saves. InitLessons runs after the completed list is filled from a save or left empty by
 * defaults, and builds the candidate list from it. CheckLessons then starts the first candidate
 * whose own conditions hold. Save observation is stopped while a lesson runs. When the lesson
 * raises LessonFinished, it is dropped, its type is recorded and persisted, saving resumes and the
 * candidates are checked again.
 */
namespace Briletec {
    using System.Collections.Generic;
    using Briletec.Persistence;
    using UnityEngine;
    using Zenject;

    public class LessonService : PersistentModel<LessonServicePO> {
        [Inject] private DiContainer diContainer;
        [Inject] SavegameDataObserver savegameDataObserver;
        [Inject] ApplicationService applicationService;
        [Inject] TrackingService trackingService;

        /// <summary>
        /// Lessons still waiting to run, in the order InitLessons adds them; finished ones are
        /// removed.
        /// </summary>
        private List<ILesson> registerdLessons;
        public ILesson ActiveLesson;
        public Vector2 TilePosToHighlight;
        /// <summary>
        /// Lesson types already finished; written out by GetPO and read back in FillFromPO.
        /// </summary>
        public List<LessonType> CompletedContextLessons = new List<LessonType>();

        public void InitLessons()
        {
            // The order below is the priority order: CheckLessons walks it front to back and
            // starts only the first lesson that may run.
            registerdLessons = new List<ILesson>();

            RegisterLesson(diContainer.Instantiate<FirstSpotLesson>());
            RegisterLesson(diContainer.Instantiate<UpgradeFishLesson>());
            RegisterLesson(diContainer.Instantiate<SecondSpotLesson>());
            RegisterLesson(diContainer.Instantiate<TackleBoxLesson>());
            RegisterLesson(diContainer.Instantiate<ThirdSpotLesson>());
            RegisterLesson(diContainer.Instantiate<ShipLesson>());
            RegisterLesson(diContainer.Instantiate<SonarBoosterLesson>());
            RegisterLesson(diContainer.Instantiate<DynamiteBoosterLesson>());
            RegisterLesson(diContainer.Instantiate<SuperPullLesson>());
            RegisterLesson(diContainer.Instantiate<SlowmoLesson>());
        }

        private void RegisterLesson(ILesson lesson)
        {
            if (!CompletedContextLessons.Contains(lesson.LessonType)) {
                registerdLessons.Add(lesson);
            }
        }

        private void UnRegisterLesson(ILesson lesson)
        {
            registerdLessons.Remove(lesson);
        }

        public void CheckLessons()
        {
            foreach (var lesson in registerdLessons) {
                // Once one lesson starts, ActiveLesson is set, so CanBeActivated refuses every
                // later entry in this pass.
                if (CanBeActivated(lesson)) {
                    StartLesson(lesson);
                }
            }
        }

        private bool CanBeActivated(ILesson lesson)
        {
            if (ActiveLesson != null) {
                return false;
            }
            if (CompletedContextLessons.Contains(lesson.LessonType)) {
                return false;
            }
            return lesson.CanBeActivated();
        }

        private void StartLesson(ILesson lesson)
        {
            Debug.Log("StartLesson " + lesson.LessonType);
            trackingService.TrackLessonType(lesson.LessonType);
            // Saving is paused for the whole lesson and resumed in OnLessonFinished.
            savegameDataObserver.Stop();
            ActiveLesson = lesson;
            ActiveLesson.LessonFinished += OnLessonFinished;
            ActiveLesson.StartLesson();
        }

        private void OnLessonFinished(ILesson lesson)
        {
            Debug.Log("OnLessonFinished " + lesson.LessonType);
            UnRegisterLesson(lesson);
            ActiveLesson = null;
            AddCompletedLesson(lesson.LessonType);
            PersistModel();
            savegameDataObserver.Start();
            // Checks again right away, so the next eligible lesson can follow without waiting for
            // another caller.
            CheckLessons();
        }

        public void NextLessonStep()
        {
            if (ActiveLesson != null) {
                ActiveLesson.NextLessonStep();
            }
        }

        public LessonStep CurrentLessonStep
        {
            get
            {
                if (ActiveLesson != null) {
                    return ActiveLesson.CurrentLessonStep;
                }
                // Returns NONE when no lesson runs, so callers need no null check.
                return LessonStep.NONE;
            }
        }

        private void AddCompletedLesson(LessonType lessonType)
        {
            if (!CompletedContextLessons.Contains(lessonType)) {
                CompletedContextLessons.Add(lessonType);
            }
        }

        /// <summary>
        /// Stores lesson types as their int values; FillFromPO casts them back.
        /// </summary>
        public override LessonServicePO GetPO()
        {
            LessonServicePO po = new LessonServicePO();
            foreach (var lessonType in CompletedContextLessons) {
                po.CompletedLessons.Add((int)lessonType);
            }
            return po;
        }

        public override void FillWithDefaults()
        {
            InitLessons();
        }

        public override void FillFromPO(LessonServicePO po)
        {
            // Completed types must be in place before InitLessons, so those lessons are not
            // registered again.
            foreach (var lessonType in po.CompletedLessons) {
                CompletedContextLessons.Add((LessonType)lessonType);
            }
            InitLessons();
        }
    }
}
