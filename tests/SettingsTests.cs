/*
 * Drives the game's settings-related features through their signals and services and checks the
 * outcome: sound playback and the mute toggles, local notification scheduling and its off switch,
 * the rating popup flow and its session rules, sharing and links, and the first tutorial lesson.
 * Tests reach the running game through Get<T>() and call Boot() to restart it, so only state that
 * was saved carries over; this is how persistence is checked. The popup tests build a PopupLayer
 * GameObject holding prefab views and inject a PopupLayerController after the views exist.
 * PlayFirstLessonToDone is shared by two tests and fires the lesson's signals in the order the
 * lesson advances.
 */
using System.Collections.Generic;
using System.Linq;
using Briletec.Persistence;
using Briletec.Start;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Briletec.Tests
{
    /// <summary>
    /// Sound, notifications, rating and sharing, and the tutorial.
    /// </summary>
    public class SettingsTests : GameTest
    {
        /// <summary>
        /// Shortcut to the notification manager's singleton. The tests read its Scheduled list to
        /// see what the game has scheduled.
        /// </summary>
        private static AndroidNotificationManager Notifications { get { return AndroidNotificationManager.Instance; } }

        /// <summary>
        /// Finds the scheduled entry whose Id equals the enum value of the type. It returns that
        /// entry's delay in seconds, or null when nothing of that type is scheduled; for example, a
        /// one-day reminder yields 86400.
        /// </summary>
        private static int? Scheduled(LocalNotificationType type)
        {
            AndroidNotificationBuilder notification = Notifications.Scheduled.Find(n => n.Id == (int)type);
            return notification == null ? (int?)null : notification.DelayInSeconds;
        }

        /// <summary>
        /// Records, in order, the name of every popup that OpenPopupSignal asks for. The list fills
        /// as signals fire, so call this before the actions under test, and call it again after
        /// Boot, as the tests do.
        /// </summary>
        private static List<PopupNameEnum> ListenToPopups()
        {
            List<PopupNameEnum> opened = new List<PopupNameEnum>();
            Get<OpenPopupSignal>().Listen(p => opened.Add(p.PopupNameEnum));
            return opened;
        }

        /// <summary>
        /// Asserts the popup is shown, then reads the named public field by reflection. The name
        /// must match a public instance field of the view's type; otherwise GetField returns null
        /// and the GetValue call throws.
        /// </summary>
        private static Button Answer(PopupView view, string button)
        {
            Assert.True(view.gameObject.activeSelf, view.name + " is not shown");
            return (Button)view.GetType().GetField(button).GetValue(view);
        }

        /// <summary>
        /// The player state of a save, handed to PlayerService as InitGameSystemsStep does on loading;
        /// the load counts one session more.
        /// </summary>
        private static void LoadPlayer(int sessionsBefore, int rateCount = 0)
        {
            // Xp 50 is the level the rating tests expect to qualify, unlike the Xp 0 case in the
            // session test below.
            Get<PlayerService>().FillFromPO(new PlayerServicePO { Xp = 50, Sessions = sessionsBefore, RateCount = rateCount });
        }

        // Job 5: sound.

        [Fact]
        public void SoundPlaysByIdAndTheMuteTogglesKeepTheirValuesAcrossStarts()
        {
            // A played effect carries the clip named by its id and goes through the sfx mixer
            // group.
            SoundService sound = Get<SoundService>();
            AudioSource sfx = sound.PlaySfx(SoundId.UI_Generic);
            Assert.Equal(SoundId.UI_Generic, sfx.clip.name);
            Assert.Same(sound.SfxMixerGroup, sfx.outputAudioMixerGroup);
            Seconds(0.5f);
            // The local variable is never reassigned, so this holds only through
            // UnityEngine.Object's == operator, which treats a destroyed object as null.
            Assert.True(sfx == null, "a finished sound effect gives its source back");

            // The settings popup's music and sound buttons.
            sound.ToggleMuteMusic();
            sound.ToggleMuteSfx();
            // Both toggles must survive the restart, which shows they are stored and read back on
            // start. Muted music also shows on the AmbientVolume mixer parameter.
            Boot();
            sound = Get<SoundService>();
            Assert.True(sound.IsMusicMute);
            Assert.True(sound.IsSfxMute);
            Assert.True(sound.IsMixerMute("AmbientVolume"));

            // Flipping only the music back checks that the two toggles are stored separately.
            sound.ToggleMuteMusic();
            Boot();
            Assert.False(Get<SoundService>().IsMusicMute);
            Assert.True(Get<SoundService>().IsSfxMute);
        }

        // Job 6: notifications.

        [Fact]
        public void RemindersFollowEnergyAndShipsAndTheSettingsToggleTurnsThemOff()
        {
            // On a fresh game only the one-day and seven-day reminders are scheduled. Energy is
            // full, so no energy-full notification exists.
            Assert.Equal(86400, Scheduled(LocalNotificationType.OneDayReminder));
            Assert.Equal(604800, Scheduled(LocalNotificationType.SevenDayReminder));
            Assert.Null(Scheduled(LocalNotificationType.EnergyIsFull));

            // Spending 2 energy schedules the full-energy notice 2 × 1800 = 3600 seconds out. The
            // 2-second slack allows for time passing before it is read.
            Get<CurrencyService>().RemoveCurrency(CurrencyType.ENERGY, 2);
            Assert.InRange(Scheduled(LocalNotificationType.EnergyIsFull).Value, 2 * 1800 - 2, 2 * 1800);
            // Refilling the energy cancels the notice again.
            Get<CurrencyService>().FillCurrency(CurrencyType.ENERGY);
            Assert.Null(Scheduled(LocalNotificationType.EnergyIsFull));

            ShipVO ship = Get<ShipService>().GetFreeShips().First();
            FishgroundVO fishground = Get<SpotService>().GetFreeFishgrounds().First();
            Get<FishgroundSendShipSignal>().Fire(new FishgroundSendShipSignal.Parameter(fishground, ship, 600));
            // Sending a ship out for 600 seconds schedules the ships-ready notice at about 600
            // seconds.
            Assert.InRange(Scheduled(LocalNotificationType.ShipsReady).Value, 598, 600);

            // The settings popup's notifications button.
            Get<ILocalNotificationService>().ToggleLocalNotifications();
            // Turning notifications off empties the schedule, and a later energy spend schedules
            // nothing.
            Assert.Empty(Notifications.Scheduled);
            Get<CurrencyService>().RemoveCurrency(CurrencyType.ENERGY, 1);
            Assert.Empty(Notifications.Scheduled);

            // The off state is saved: after a restart nothing is scheduled. Turning it back on
            // restores both reminders with their full delays.
            Boot();
            Assert.False(Get<ILocalNotificationService>().NotificationsEnabled);
            Assert.Empty(Notifications.Scheduled);
            Get<ILocalNotificationService>().ToggleLocalNotifications();
            Assert.Equal(86400, Scheduled(LocalNotificationType.OneDayReminder));
            Assert.Equal(604800, Scheduled(LocalNotificationType.SevenDayReminder));
            // Checks that the engine loop recorded no exception during any of these steps.
            Assert.Empty(EngineLoop.Exceptions);
        }

        // Job 7: rating and sharing.

        [Fact]
        public void TheRatingPopupLeadsToTheStoreOnYesAndToTheSurveyOnNoAndSharingGoesOut()
        {
            // Builds the layer with the rating, go-to-store and feedback views, and injects the
            // controller last, after its popups exist.
            GameObject layer = new GameObject("PopupLayer");
            RatingPopupView rating = Prefab<RatingPopupView>(layer);
            GoToStorePopupView store = Prefab<GoToStorePopupView>(layer);
            FeedbackPopupView feedback = Prefab<FeedbackPopupView>(layer);
            Game.SceneContainer.Inject(layer.AddComponent<PopupLayerController>());

            // Two earlier sessions plus this load make the third session, so the check shows the
            // rating popup. Its No leads to the feedback popup, whose Yes opens only the survey
            // link and does not count as rated.
            LoadPlayer(2);
            Get<CheckRatetingPopupDisplaySignal>().Fire();
            Answer(rating, "NoButton").onClick.Invoke();
            Answer(feedback, "YesButton").onClick.Invoke();
            Assert.Equal(new[] { SocialService.SurveyUrl }, Application.OpenedUrls);
            Assert.False(Get<PlayerService>().HasRated);

            // The restart needs a new layer and views. Nine earlier sessions and one earlier
            // prompt make this the tenth session, when the popup returns. Yes then leads to the
            // store popup, which opens the store page, marks the player as rated and leaves no
            // popup open.
            Boot();
            layer = new GameObject("PopupLayer");
            rating = Prefab<RatingPopupView>(layer);
            store = Prefab<GoToStorePopupView>(layer);
            Game.SceneContainer.Inject(layer.AddComponent<PopupLayerController>());
            LoadPlayer(9, 1);
            Get<CheckRatetingPopupDisplaySignal>().Fire();
            Answer(rating, "YesButton").onClick.Invoke();
            Answer(store, "YesButton").onClick.Invoke();
            Assert.Equal(new[] { SocialService.StorePageUrl }, Application.OpenedUrls);
            Assert.True(Get<PlayerService>().HasRated);
            Assert.Equal(0, Get<UIModel>().ActivePopups);

            // The settings popup's share and link buttons.
            List<string> log = new List<string>();
            // Sharing shows up only as a log line, so a log listener captures it. The terms link
            // becomes the last opened URL.
            Application.logMessageReceived += (text, stackTrace, type) => log.Add(text);
            Get<SocialService>().GenericShareApp();
            Assert.Contains("Share: " + SocialService.StorePageUrl, log);
            Get<SocialService>().OpenTerms();
            Assert.Equal(SocialService.TermsUrl, Application.OpenedUrls.Last());
            Assert.Empty(EngineLoop.Exceptions);
        }

        [Fact]
        public void TheRatingPopupComesOnTheThirdAndTenthSessionOnceASessionFromLevelTwo()
        {
            // Xp 0 at the sixth session shows nothing, and neither does the second session at Xp
            // 50.
            List<PopupNameEnum> opened = ListenToPopups();
            Get<PlayerService>().FillFromPO(new PlayerServicePO { Xp = 0, Sessions = 5 });
            Get<CheckRatetingPopupDisplaySignal>().Fire();
            LoadPlayer(1);
            Get<CheckRatetingPopupDisplaySignal>().Fire();
            Assert.DoesNotContain(PopupNameEnum.RatingPopup, opened);

            // On the third session the second check in the same session adds nothing, and the
            // shown count reaches one.
            LoadPlayer(2);
            Get<CheckRatetingPopupDisplaySignal>().Fire();
            Get<CheckRatetingPopupDisplaySignal>().Fire();
            Assert.Single(opened, PopupNameEnum.RatingPopup);
            Assert.Equal(1, Get<PlayerService>().RateMeShownCount);

            Boot();
            opened = ListenToPopups();
            // After a restart with one prompt already shown, the ninth session is skipped and the
            // tenth shows the popup.
            LoadPlayer(8, 1);
            Get<CheckRatetingPopupDisplaySignal>().Fire();
            Assert.Empty(opened);
            LoadPlayer(9, 1);
            Get<CheckRatetingPopupDisplaySignal>().Fire();
            Assert.Single(opened, PopupNameEnum.RatingPopup);
        }

        // Job 8: tutorial.

        /// <summary>
        /// Plays the first lesson up to its last step with the signals the views and handlers fire
        /// (the tutorial overlay's tap calls NextLessonStep).
        /// </summary>
        private static void PlayFirstLessonToDone()
        {
            LessonService lessons = Get<LessonService>();
            // Tapping past the introduction and then opening spot 100's detail popup moves the
            // lesson to the spot start step.
            lessons.NextLessonStep();
            Get<OpenSpotDetailPopupSignal>().Fire(Get<SpotService>().GetSpot(100));
            Assert.Equal(LessonStep.FIRST_SPOT_START, lessons.CurrentLessonStep);
            Get<StartCastMiniGameSignal>().Fire();

            // A GOOD cast with the equipment set for the active spot's environment generates the
            // level, which the listener captures, and moves the lesson to the cast-done step.
            GeneratedLevel level = null;
            Get<GenerateLevelResultSignal>().Listen(l => level = l);
            EquipmentSetVO equipment = Get<EquipmentService>().GetEquipmentSetForEnvironment(Get<GameplayModel>().ActiveSpotVO.Definition.EnvironmentCategory);
            Get<GenerateLevelSignal>().Fire(new GenerateLevelSignal.Parameter(CastResult.GOOD, equipment));
            Assert.Equal(LessonStep.FIRST_SPOT_CAST_DONE, lessons.CurrentLessonStep);
            // Opening cell (2,2) with (2,3) as a neighbour makes the lesson highlight (2,3).
            // Opening (2,3) with no neighbours starts free play.
            Get<CellOpenedSignal>().Fire(new CellOpenedSignal.Parameter(new Vector2(2, 2), new List<Vector2> { new Vector2(2, 3) }));
            Assert.Equal(new Vector2(2, 3), lessons.TilePosToHighlight);
            Get<CellOpenedSignal>().Fire(new CellOpenedSignal.Parameter(new Vector2(2, 3), new List<Vector2>()));
            Assert.Equal(LessonStep.FIRST_SPOT_FREE_PLAY_1, lessons.CurrentLessonStep);

            // Each fish among the level's FakeItems goes through reveal, catch mode, a successful
            // fight and the catch, in that order. After the last fish the lesson is at its third
            // free-play step, and initialising the spot finishes it.
            foreach (FishLevelItem fish in level.FakeItems.OfType<FishLevelItem>())
            {
                Get<LevelItemRevealedSignal>().Fire(fish);
                Get<StartCatchModeSignal>().Fire(fish);
                Get<CatchModeResultSignal>().Fire(new CatchModeResultSignal.Parameter(CatchFightResult.Success, fish));
                Get<CatchFishSignal>().Fire(new CatchFishSignal.Parameter(fish, true, false));
            }
            Assert.Equal(LessonStep.FIRST_SPOT_FREE_PLAY_3, lessons.CurrentLessonStep);
            Get<InitSpotSignal>().Fire();
            Assert.Equal(LessonStep.FIRST_SPOT_DONE, lessons.CurrentLessonStep);
        }

        [Fact]
        public void ANewPlayerPlaysTheFirstLessonStepByStepAndItsCompletionIsSaved()
        {
            LessonService lessons = Get<LessonService>();
            // A new player starts in the first spot lesson, at its introduction.
            Assert.Equal(LessonType.FIRST_SPOT, lessons.ActiveLesson.LessonType);
            Assert.Equal(LessonStep.FIRST_SPOT_INTRODUCTION, lessons.CurrentLessonStep);

            PlayFirstLessonToDone();
            // One more step after the done step completes the lesson, records it and makes the
            // fish upgrade lesson active.
            lessons.NextLessonStep();
            Assert.Equal(new[] { LessonType.FIRST_SPOT }, lessons.CompletedContextLessons);
            Assert.Equal(LessonType.UPGRADE_FISH, lessons.ActiveLesson.LessonType);
            Assert.Empty(EngineLoop.Exceptions);

            // The completion is saved: a restart keeps it and starts the next lesson at opening
            // the aquarium.
            Boot();
            Assert.Equal(new[] { LessonType.FIRST_SPOT }, Get<LessonService>().CompletedContextLessons);
            Assert.Equal(LessonStep.UPGRADE_FISH_OPEN_AQUARIUM, Get<LessonService>().CurrentLessonStep);
        }

        [Fact]
        public void NothingIsSavedWhileALessonRunsSoAStartInTheMiddleBeginsItAgain()
        {
            // Playing the lesson pays out soft currency. Still, pausing the application and
            // running a frame saves nothing while the lesson is uncompleted, so a restart is back
            // at the introduction with the soft currency amount from before.
            int sc = Get<CurrencyService>().GetCurrency(CurrencyType.SC).Amount;
            PlayFirstLessonToDone();
            Assert.True(Get<CurrencyService>().GetCurrency(CurrencyType.SC).Amount > sc);
            EngineLoop.SendApplicationPause(true);
            Frames(1);

            Boot();
            Assert.Equal(LessonStep.FIRST_SPOT_INTRODUCTION, Get<LessonService>().CurrentLessonStep);
            Assert.Equal(sc, Get<CurrencyService>().GetCurrency(CurrencyType.SC).Amount);
        }
    }
}
