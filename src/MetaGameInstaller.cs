/*
 * Registers the meta-game's services and command signals with the Zenject container. Services are
 * bound AsSingle, and some are also bound as ITickable or IInitializable so that Zenject ticks
 * them every frame or initializes them at startup. Each signal is declared, and command-style
 * signals are bound to a handler class whose Execute method receives the fired parameter. That
 * handler is created once (AsSingle) or anew for each fire (AsTransient). Result and update
 * signals are only declared, so other code fires them and subscribes to them.
 */
using Zenject;

namespace Briletec
{
    /// <summary>
    /// Deriving from Installer&lt;MetaGameInstaller&gt; lets another installer or context add these
    /// bindings with MetaGameInstaller.Install(container).
    /// </summary>
    public class MetaGameInstaller : Installer<MetaGameInstaller>
    {
        public override void InstallBindings()
        {
            Container.Bind<BalancingDefinitions>().AsSingle();

            Container.Bind<EquipmentService>().AsSingle();
            Container.DeclareSignal<EquipmentUpdatedSignal>();
            Container.DeclareSignal<EquipmentSetUpdatedSignal>();
            Container.DeclareSignal<UpgradeEquipmentCardSignal>();
            // The first type argument is the parameter type passed to
            // UpgradeEquipmentCardHandler.Execute. The command is paired with a separate result
            // signal declared right after it.
            Container.BindSignal<CollectionCardVO, UpgradeEquipmentCardSignal>().To<UpgradeEquipmentCardHandler>(x => x.Execute).AsSingle();
            Container.DeclareSignal<UpgradeEquipmentCardResultSignal>();

            Container.Bind<FishService>().AsSingle();
            Container.DeclareSignal<FishUpdatedSignal>();
            Container.DeclareSignal<UpgradeFishCardSignal>();
            Container.BindSignal<CollectionCardVO, UpgradeFishCardSignal>().To<UpgradeFishCardHandler>(x => x.Execute).AsSingle();
            Container.DeclareSignal<UpgradeFishCardResultSignal>();

            Container.Bind<BoosterService>().AsSingle();
            Container.DeclareSignal<BoosterUpdatedSignal>();
            Container.DeclareSignal<BoosterUnlockedSignal>();
            Container.DeclareSignal<UseBoosterSignal>();
            Container.BindSignal<UseBoosterSignal.Parameter, UseBoosterSignal>().To<UseBoosterHandler>(x => x.Execute).AsSingle();

            Container.Bind<CurrencyService>().AsSingle();
            // Binding CurrencyService again as ITickable lets Zenject call its Tick each frame.
            // With AsSingle on both bindings of the same concrete type, the container resolves one
            // shared instance.
            Container.Bind<ITickable>().To<CurrencyService>().AsSingle();
            Container.DeclareSignal<CurrencyUpdatedSignal>();

            Container.Bind<PlayerService>().AsSingle();
            // PlayerService is also registered as IInitializable, so Zenject calls its Initialize
            // once after the container is built.
            Container.Bind<IInitializable>().To<PlayerService>().AsSingle();
            Container.DeclareSignal<PlayerUpdatedSignal>();
            Container.DeclareSignal<LevelUpSignal>();
            // LevelUpSignal has no parameter type in this binding, unlike most other command
            // signals here.
            Container.BindSignal<LevelUpSignal>().To<LevelUpHandler>(x => x.Execute).AsSingle();

            Container.Bind<SpotService>().AsSingle();
            Container.DeclareSignal<SpotUpdatedSignal>();
            Container.DeclareSignal<FishgroundUpdatedSignal>();
            Container.DeclareSignal<FishgroundCollectShipSignal>();
            // Collecting ships, skipping fishing or recovery, and sending ships each go to their
            // own handler. Three of these pass the FishgroundVO itself, while sending a ship uses
            // a Parameter type.
            Container.BindSignal<FishgroundVO, FishgroundCollectShipSignal>().To<FishgroundCollectShipHandler>(x => x.Execute).AsSingle();
            Container.DeclareSignal<FishgroundSendShipSignal>();
            Container.BindSignal<FishgroundSendShipSignal.Parameter, FishgroundSendShipSignal>().To<FishgroundSendShipHandler>(x => x.Execute).AsSingle();
            Container.DeclareSignal<FishgroundSkipFishingSignal>();
            Container.BindSignal<FishgroundVO, FishgroundSkipFishingSignal>().To<FishgroundSkipFishingHandler>(x => x.Execute).AsSingle();
            Container.DeclareSignal<FishgroundSkipRecoverySignal>();
            Container.BindSignal<FishgroundVO, FishgroundSkipRecoverySignal>().To<FishgroundSkipRecoveryHandler>(x => x.Execute).AsSingle();
            Container.DeclareSignal<UnlockFishgroundSignal>();
            Container.BindSignal<UnlockFishgroundSignal.Parameter, UnlockFishgroundSignal>().To<UnlockFishgroundHandler>(x => x.Execute).AsSingle();
            Container.DeclareSignal<UnlockSpotSignal>();
            Container.BindSignal<UnlockSpotSignal.Parameter, UnlockSpotSignal>().To<UnlockSpotHandler>(x => x.Execute).AsSingle();
            // CenterSpotSignal gets no handler binding in this installer.
            Container.DeclareSignal<CenterSpotSignal>();

            Container.Bind<ShipService>().AsSingle();
            Container.DeclareSignal<ShipUpdatedSignal>();
            Container.DeclareSignal<UpgradeShipSignal>();
            Container.BindSignal<ShipVO, UpgradeShipSignal>().To<UpgradeShipHandler>(x => x.Execute).AsSingle();
            Container.DeclareSignal<UpgradeShipResultSignal>();

            Container.Bind<InGameNotificationService>().AsSingle();
            Container.DeclareSignal<NotificationUpdateSignal>();

            Container.Bind<TimerService>().AsSingle();
            // TimerService is ticked every frame as well, alongside CurrencyService.
            Container.Bind<ITickable>().To<TimerService>().AsSingle();
            Container.DeclareSignal<TimerFinishedSignal>();

            Container.Bind<GachaBoxService>().AsSingle();
            Container.DeclareSignal<OpenGachaBoxSignal>();
            Container.BindSignal<OpenGachaBoxSignal.Parameter, OpenGachaBoxSignal>().To<OpenGachaBoxHandler>(x => x.Execute).AsSingle();

            Container.Bind<ActivityChestService>().AsSingle();
            Container.DeclareSignal<ActivityChestCounterUpdatedSignal>();

            Container.Bind<QuestService>().AsSingle();
            Container.DeclareSignal<SpotQuestUpdatedSignal>();
            Container.DeclareSignal<ClaimQuestRewardSignal>();
            Container.BindSignal<QuestVO, ClaimQuestRewardSignal>().To<ClaimQuestRewardHandler>(x => x.Execute).AsSingle();

            Container.Bind<LessonService>().AsSingle();

            Container.Bind<TimedQuestService>().AsSingle();
            // TimedQuestGenerator has no interface bindings, so it is created only when something
            // injects it.
            Container.Bind<TimedQuestGenerator>().AsSingle();
            Container.DeclareSignal<TimedQuestListUpdatedSignal>();
            Container.DeclareSignal<TimedQuestItemUpdatedSignal>();
            Container.DeclareSignal<TimedQuestServiceUpdatedSignal>();

            Container.Bind<TimedQuestObserverService>().AsSingle();
            Container.Bind<IInitializable>().To<TimedQuestObserverService>().AsSingle();

            Container.Bind<FeatureNotificationService>().AsSingle();
            Container.Bind<IInitializable>().To<FeatureNotificationService>().AsSingle();

            Container.Bind<CollectablesService>().AsSingle();
            Container.DeclareSignal<CollectableReadyToSpawnSignal>();
            Container.DeclareSignal<CollectCollectableSignal>();

            Container.Bind<AchievementService>().AsSingle();
            Container.DeclareSignal<AchievementUpdatedSignal>();

            Container.Bind<AchievementObserverService>().AsSingle();
            Container.Bind<IInitializable>().To<AchievementObserverService>().AsSingle();

            Container.Bind<SpecialEventsService>().AsSingle();
            Container.DeclareSignal<SpecialEventUpdatedSignal>();
            Container.DeclareSignal<SpecialEventsUpdatedSignal>();

            Container.Bind<SaveGameModel>().AsSingle();
            // Save handling is split across several bindings. The observer is initialized at
            // startup, while the PlayFab and local savers are ticked every frame.
            Container.Bind<SavegameDataObserver>().AsSingle();
            Container.Bind<IInitializable>().To<SavegameDataObserver>().AsSingle();
            Container.Bind<PlayFabSaveGameSaver>().AsSingle();
            Container.Bind<ITickable>().To<PlayFabSaveGameSaver>().AsSingle();
            Container.Bind<LocalSaveGameSaver>().AsSingle();
            Container.Bind<ITickable>().To<LocalSaveGameSaver>().AsSingle();
            // LocalSaveGameSaver has three bindings (itself, ITickable and IInitializable).
            // AsSingle makes them one instance, so the state its Initialize sets up is on the same
            // object that Tick later runs on.
            Container.Bind<IInitializable>().To<LocalSaveGameSaver>().AsSingle();

            Container.Bind<ProductService>().AsSingle();
            Container.Bind<IInitializable>().To<ProductService>().AsSingle();
            Container.DeclareSignal<ProductGrantedSignal>();
            Container.DeclareSignal<TimedShopOffersUpdatedSignal>();
            Container.DeclareSignal<BuyProductSignal>();
            // Buying and paying take the ProductDefinition and ProductPrice directly as signal
            // parameters.
            Container.BindSignal<ProductDefinition, BuyProductSignal>().To<BuyProductHandler>(x => x.Execute).AsSingle();
            Container.DeclareSignal<PayPriceSignal>();
            Container.BindSignal<ProductPrice, PayPriceSignal>().To<PayPriceHandler>(x => x.Execute).AsSingle();

            Container.Bind<ShopService>().AsSingle();
            Container.Bind<IInitializable>().To<ShopService>().AsSingle();

            Container.DeclareSignal<CheckRatetingPopupDisplaySignal>();
            // The rating-popup check uses a Handler class nested inside the signal type.
            // GoToSpotSignal and CloseSpotSignal below follow the same pattern.
            Container.BindSignal<CheckRatetingPopupDisplaySignal>().To<CheckRatetingPopupDisplaySignal.Handler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<GoToSpotSignal>();
            Container.BindSignal<SpotVO, GoToSpotSignal>().To<GoToSpotSignal.Handler>(x => x.Execute).AsSingle();
            Container.DeclareSignal<CloseSpotSignal>();
            Container.BindSignal<CloseSpotSignal>().To<CloseSpotSignal.Handler>(x => x.Execute).AsSingle();
            Container.DeclareSignal<OpenSpotDetailPopupSignal>();
            Container.BindSignal<SpotVO, OpenSpotDetailPopupSignal>().To<OpenSpotDetailPopupHandler>(x => x.Execute).AsSingle();
            Container.DeclareSignal<StartCastMiniGameSignal>();
            Container.BindSignal<StartCastMiniGameSignal>().To<StartCastMiniGameHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<GenerateLevelSignal>();
            // Unlike every other handler here, GenerateLevelHandler is AsTransient. Zenject
            // constructs a fresh handler for each fire, so no handler state carries over between
            // generated levels.
            Container.BindSignal<GenerateLevelSignal.Parameter, GenerateLevelSignal>().To<GenerateLevelHandler>(x => x.Execute).AsTransient();
            Container.DeclareSignal<GenerateLevelResultSignal>();

            Container.DeclareSignal<BuyMoreMovesSignal>();
            Container.BindSignal<BuyMoreMovesSignal>().To<BuyMoreMovesHandler>(x => x.Execute).AsSingle();
            Container.DeclareSignal<BuyMoreMovesResultSignal>();

            // CatchFightStartedSignal and CatchFishResultSignal are only declared, while catching
            // a fish and reporting the catch-mode result each go to a handler.
            Container.DeclareSignal<CatchFightStartedSignal>();
            Container.DeclareSignal<CatchFishSignal>();
            Container.BindSignal<CatchFishSignal.Parameter, CatchFishSignal>().To<CatchFishHandler>(x => x.Execute).AsSingle();
            Container.DeclareSignal<CatchFishResultSignal>();
            Container.DeclareSignal<CatchModeResultSignal>();
            Container.BindSignal<CatchModeResultSignal.Parameter, CatchModeResultSignal>().To<CatchModeResultHandler>(x => x.Execute).AsSingle();

            Container.Bind<LeaderboardService>().AsSingle();
            // LeaderboardService injects LeaderBoardScoreChangedSignal, so this declaration is
            // what lets its SubmitLeaderBoardScore fire the signal.
            Container.DeclareSignal<LeaderBoardScoreChangedSignal>();
        }
    }
}
