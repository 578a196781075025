/*
 * Runs the dynamite booster lesson as a four-step chain: DYNAMITE_START, DYNAMITE_INTRODUCTION,
 * DYNAMITE_ACTIVATE_BOOSTER and DYNAMITE_FINISHED. CanBeActivated gates it on the active spot and
 * on equipment power. StartLesson swaps in DynamiteLessonLevelGenerator and subscribes to
 * cell-opened and booster-use signals, whose handlers call NextLessonStep. OnLessonStepChanged
 * reacts to the current step by showing panels and granting the booster. At DYNAMITE_FINISHED it
 * calls EndLesson, which restores the default generator and unsubscribes.
 */
using Zenject;

namespace Briletec {
    public class DynamiteBoosterLesson : AbstractLesson, ILesson {

        [Inject] private UseBoosterSignal useBoosterSignal;
        [Inject] private CellOpenedSignal cellOpenedSignal;
        [Inject] private BoosterService boosterService;
        [Inject] private GameplayModel gameplayModel;
        [Inject] private EquipmentService equipmentService;

        public LessonType LessonType {
            get {
                return LessonType.BOOSTER_DYNAMITE;
            }
        }

        public event System.Action<ILesson> LessonFinished;


        /// <summary>
        /// True only when a spot is active, its definition id is 101, and the main equipment set
        /// for that spot's environment reaches power 23.0. For example, a power of 22.9 returns
        /// false and 23.0 returns true.
        /// </summary>
        public override bool CanBeActivated() {

            SpotVO spotVO = gameplayModel.ActiveSpotVO;

            if( spotVO == null || spotVO.Definition.Id != 101 ) {
                return false;
            }

            EquipmentSetVO equipmentSetVO = equipmentService.GetEquipmentSetForEnvironment( spotVO.Definition.EnvironmentCategory );

            if ( equipmentSetVO.GetMainEquipmentSetStats().GetEquipmentPowerLevel() >= 23.0f ) {
                return true;
            }

            return false;
        }

        public void StartLesson() {

            // The rebind comes before any step change, so levels generated during the lesson are
            // resolved from the lesson generator; EndLesson binds LevelGenerator back.
            diContainer.Rebind<ILevelGenerator>().To<DynamiteLessonLevelGenerator>().AsSingle();
            cellOpenedSignal.Listen( OnCellOpened );
            useBoosterSignal.Listen( OnUseBooster );

            ChangeLessonStep( LessonStep.DYNAMITE_START );
        }

        public void EndLesson() {

            diContainer.Rebind<ILevelGenerator>().To<LevelGenerator>().AsSingle();
            cellOpenedSignal.Unlisten( OnCellOpened );
            useBoosterSignal.Unlisten( OnUseBooster );

            LessonFinished?.Invoke( this );
        }

        private void OnUseBooster( UseBoosterSignal.Parameter parameter ) {
            switch ( parameter.BoosterType ) {
                case BoosterType.DYNAMITE:
                    NextLessonStep();
                    break;
                default:
                    // To be ignored
                    break;
            }
        }

        /// <summary>
        /// Every opened cell advances whatever the step. Together with OnUseBooster, either event
        /// can move INTRODUCTION to ACTIVATE_BOOSTER or ACTIVATE_BOOSTER to FINISHED.
        /// </summary>
        private void OnCellOpened( CellOpenedSignal.Parameter parameter ) {
            NextLessonStep();
        }

        protected override void OnLessonStepChanged() {

            switch( CurrentLessonStep ) {

                case LessonStep.DYNAMITE_INTRODUCTION:
                    ShowTutorialPanel();
                    break;

                case LessonStep.DYNAMITE_ACTIVATE_BOOSTER:
                    // Gives exactly one dynamite and unlocks it before the panel appears, so the
                    // player holds a usable booster at this step.
                    boosterService.AddBooster( BoosterType.DYNAMITE, 1 );
                    boosterService.UnlockBooster( BoosterType.DYNAMITE );
                    ShowTutorialPanel();
                    break;

                case LessonStep.DYNAMITE_FINISHED:
                    EndLesson();
                    break;
            }
        }

        /// <summary>
        /// DYNAMITE_FINISHED has no successor, so a call at that step leaves the step unchanged.
        /// </summary>
        public void NextLessonStep() {
            switch( CurrentLessonStep ) {
                case LessonStep.DYNAMITE_START:
                    ChangeLessonStep( LessonStep.DYNAMITE_INTRODUCTION );
                    break;
                case LessonStep.DYNAMITE_INTRODUCTION:
                    ChangeLessonStep( LessonStep.DYNAMITE_ACTIVATE_BOOSTER );
                    break;
                case LessonStep.DYNAMITE_ACTIVATE_BOOSTER:
                    ChangeLessonStep( LessonStep.DYNAMITE_FINISHED );
                    break;
            }
        }
    }
}
