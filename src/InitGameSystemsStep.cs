/*
 * Brings the game's services up in a fixed sequence during loading. Most services first load their
 * balancing definitions, then are registered with the savegame observer and filled from saved
 * data, keyed by a persistence-object type. Once all of them are wired, the observer is started.
 * Start-up checks then run on timed quests, feature notifications, achievements and fishing spots,
 * and in-game notifications begin. Local notifications are registered only for players past the
 * level-2 check.
 */
using Zenject;
using Briletec.Persistence;

namespace Briletec
{
	public class InitGameSystemsStep : AStep
	{
		[Inject]
		private SavegameDataObserver savegameDataObserver;
		[Inject]
		private ILocalNotificationService localNotificationService;
		[Inject]
		private FishService fishService;
		[Inject]
		private EquipmentService equipmentService;
		[Inject]
		private GachaBoxService gachaBoxService;
		[Inject]
		private TimerService timerService;
		[Inject]
		private BoosterService boosterService;
		[Inject]
		private CurrencyService currencyService;
		[Inject]
		private PlayerService playerService;
		[Inject]
		private SpotService spotService;
		[Inject]
		private QuestService questService;
		[Inject]
		private TimedQuestService timedQuestService;
		[Inject]
		private TimedQuestGenerator timedQuestGenerator;
		[Inject]
		private ShipService shipService;
		[Inject]
		private FeatureNotificationService featureNotificationService;
		[Inject]
		private ActivityChestService activityChestService;
		[Inject]
		private LessonService lessonService;
		[Inject]
		private AchievementService achievementService;
		[Inject]
		private AchievementObserverService achievementObserverService;
		[Inject]
		private SpecialEventsService specialEventsService;
		[Inject]
		private ShopService shopService;
		[Inject]
		private BalancingDefinitions balancingDefinitions;
		[Inject]
		private InGameNotificationService inGameNotificationService;


		public InitGameSystemsStep ()
		{
		}


		protected override void Execute()
		{
			// The timer service gets no definitions step and is wired before every other service.
			this.savegameDataObserver.AddPersistentModel<TimerServicePO>(this.timerService);
			this.savegameDataObserver.FillPersistentModel<TimerServicePO>(this.timerService);

			// Definitions are loaded before the fill, so saved state is applied to a service that
			// already holds its fish, card-upgrade and fish-upgrade tables.
			this.fishService.InitDefinitions(this.balancingDefinitions.FishDefinitionList, this.balancingDefinitions.CardUpgradeDefinitionList, this.balancingDefinitions.FishUpgradeDefinitionList);
			// The order differs by service. Timer, lesson, achievement, special-events and shop
			// register before filling, while the services between them fill first and register
			// afterwards.
			this.savegameDataObserver.FillPersistentModel<FishServicePO>(this.fishService);
			this.savegameDataObserver.AddPersistentModel<FishServicePO>(this.fishService);

			this.equipmentService.InitDefinitions(this.balancingDefinitions.EquipmentDefinitionList, this.balancingDefinitions.CardUpgradeDefinitionList, this.balancingDefinitions.EquipmentUpgradeDefinitionList);
			this.savegameDataObserver.FillPersistentModel<EquipmentServicePO>(this.equipmentService);
			this.savegameDataObserver.AddPersistentModel<EquipmentServicePO>(this.equipmentService);

			this.boosterService.InitDefinitions();
			this.savegameDataObserver.FillPersistentModel<BoosterServicePO>(this.boosterService);
			this.savegameDataObserver.AddPersistentModel<BoosterServicePO>(this.boosterService);

			this.currencyService.InitDefinitions();
			this.savegameDataObserver.FillPersistentModel<CurrencyServicePO>(this.currencyService);
			this.savegameDataObserver.AddPersistentModel<CurrencyServicePO>(this.currencyService);

			// Player level definitions come before the fill; IsBelowLevel2 at the end of Execute
			// reads this service's restored state.
			this.playerService.InitDefinitions(this.balancingDefinitions.PlayerLevelDefinitionList);
			this.savegameDataObserver.FillPersistentModel<PlayerServicePO>(this.playerService);
			this.savegameDataObserver.AddPersistentModel<PlayerServicePO>(this.playerService);

			this.spotService.InitDefinitions(this.balancingDefinitions.SpotDefinitionList);
			this.savegameDataObserver.FillPersistentModel<SpotServicePO>(this.spotService);
			this.savegameDataObserver.AddPersistentModel<SpotServicePO>(this.spotService);

			this.questService.InitDefinitions(this.balancingDefinitions.SpotQuestDefinitionList);
			this.savegameDataObserver.FillPersistentModel<QuestServicePO>(this.questService);
			this.savegameDataObserver.AddPersistentModel<QuestServicePO>(this.questService);

			this.timedQuestService.InitDefinitions();
			this.savegameDataObserver.FillPersistentModel<TimedQuestServicePO>(this.timedQuestService);
			this.savegameDataObserver.AddPersistentModel<TimedQuestServicePO>(this.timedQuestService);

			// The timed-quest generator and the gacha box service only load definitions; neither
			// is handed to the savegame observer.
			this.timedQuestGenerator.InitDefinitions(this.balancingDefinitions.DailyChallengeDefinitionList, this.balancingDefinitions.DailyQuestDefinitionList, this.balancingDefinitions.WeeklyQuestDefinitionList);
				
			this.gachaBoxService.InitDefinitions (this.balancingDefinitions.GachaBoxDefinitionList);

			this.shipService.InitDefinitions(this.balancingDefinitions.ShipUpgradeDefinitionList);
			this.savegameDataObserver.FillPersistentModel<ShipServicePO>(this.shipService);
			this.savegameDataObserver.AddPersistentModel<ShipServicePO>(this.shipService);

			this.activityChestService.InitDefinitions();
			this.savegameDataObserver.FillPersistentModel<ActivityChestServicePO>(this.activityChestService);
			this.savegameDataObserver.AddPersistentModel<ActivityChestServicePO>(this.activityChestService);

			// The lesson service has no definitions step; it is only registered and filled.
			this.savegameDataObserver.AddPersistentModel<LessonServicePO>(this.lessonService);
			this.savegameDataObserver.FillPersistentModel<LessonServicePO>(this.lessonService);

			this.achievementService.InitDefinitions();
			this.savegameDataObserver.AddPersistentModel<AchievementServicePO>(this.achievementService);
			this.savegameDataObserver.FillPersistentModel<AchievementServicePO>(this.achievementService);

			this.specialEventsService.InitDefinitions();
			this.savegameDataObserver.AddPersistentModel<SpecialEventsServicePO>(this.specialEventsService);
			this.savegameDataObserver.FillPersistentModel<SpecialEventsServicePO>(this.specialEventsService);

			this.shopService.InitDefinitions();
			this.savegameDataObserver.AddPersistentModel<ShopServicePO>(this.shopService);
			this.savegameDataObserver.FillPersistentModel<ShopServicePO>(this.shopService);

			// Started only after every persistent model above has been added and filled.
			this.savegameDataObserver.Start ();

			// These checks run after the observer starts, when every service already holds its
			// restored state.
			this.timedQuestService.CheckTimedQuests();
			this.featureNotificationService.InitialNotificationsCheck();
			this.achievementObserverService.InitialAchievementsCheck();
			this.spotService.InitialFishgroundCheck ();
			this.inGameNotificationService.Start();
			
			if (!this.playerService.IsBelowLevel2())
			{
				//only register for notification on higher player levels
				this.localNotificationService.RegisterForNotifications();
			}
		}
	}
}
