/*
 * Checks saving, the PlayFab account, leaderboards, the name popups and language choice on the
 * booted game, reading the results from the local save file, from the account records in the
 * server folder's server.json and from the game's log. Console output goes to a StringWriter for
 * the whole test, so log assertions search what Debug.Log wrote. NewInstall boots again on a new
 * persistent folder but with the same server folder, so a second device or a second player shares
 * one account store. The popup tests build views with Prefab and press their buttons as a player
 * would.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Briletec.Persistence;
using Briletec.Start;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;

namespace Briletec.Tests
{
    /// <summary>
    /// Saves and account, leaderboards, name and language.
    /// </summary>
    public class SaveTests : GameTest, IDisposable
    {
        /// <summary>The game's log since the last NewInstall (Debug.Log writes to the console).</summary>
        private readonly StringWriter log = new StringWriter();
        /// <summary>
        /// Kept so Dispose can put the real console back.
        /// </summary>
        private readonly TextWriter console = Console.Out;

        public SaveTests()
        {
            // Runs after the base constructor's boot, so the log holds only messages from later
            // starts.
            Console.SetOut(log);
        }

        /// <summary>
        /// new hides GameTest.Dispose, but because SaveTests lists IDisposable again, xUnit's
        /// Dispose call reaches this method. The console is restored first, then the base cleanup
        /// runs.
        /// </summary>
        public new void Dispose()
        {
            Console.SetOut(console);
            base.Dispose();
        }

        [Fact]
        public void LocalSaverWritesAtMostEveryTenSecondsAndOnPause()
        {
            PlayThroughTheLessons();
            int saved = SavedSc();
            Get<CurrencyService>().AddCurrency(CurrencyType.SC, 1234);

            // The end of the lessons wrote the save; the next write waits ten seconds of the
            // device clock, or for the pause.
            Seconds(3);
            // Three seconds of game time are not enough for the next write, so the file still
            // holds the old amount.
            Assert.Equal(saved, SavedSc());

            EngineLoop.SendApplicationPause(true);
            Frames(1);
            // The pause writes the save within one frame, adding exactly 1234.
            Assert.Equal(saved + 1234, SavedSc());
        }

        [Fact]
        public void PlayFabSaverUploadsTheChangedPartsAndTheNextStartKeepsTheLocalSave()
        {
            PlayThroughTheLessons();
            Get<CurrencyService>().AddCurrency(CurrencyType.SC, 1234);
            Frames(3);

            JObject account = ServerAccount();
            // Only changed parts are uploaded, so the currency part holds 1234 and the fish part
            // is absent.
            Assert.Contains("1234", (string)account["Data"]["CurrencyServicePO"]["Value"]);
            Assert.Null(account["Data"]["FishServicePO"]);
            EngineLoop.SendApplicationPause(true);
            Frames(1);
            // After the pause save, the local file's UserDataVersion matches the account's
            // DataVersion, so the next start keeps the local save.
            Assert.Equal((uint)account["DataVersion"], (uint)SaveFile()["UserDataVersion"]);

            Boot();
            Assert.Contains("Local matches the remote data version. Use local save", log.ToString());
            Assert.Equal(1234, Get<CurrencyService>().GetCurrency(CurrencyType.SC).Amount);
        }

        [Fact]
        public void AFreshInstallWithTheSameCustomIdGetsTheRemoteSaveBack()
        {
            PlayThroughTheLessons();
            Get<CurrencyService>().AddCurrency(CurrencyType.SC, 1234);
            Frames(3);
            string customId = Get<CustomIdService>().CustomId;

            // Another version of the game also stored a part and a spot that this one does not know.
            QuestService questService = Get<QuestService>();
            // Closing a quest makes spot 100's quest data differ from a new player's data, so
            // restoring it can be checked.
            questService.CloseQuest(questService.GetQuestListForSpot(100).QuestList[0]);
            QuestServicePO quests = questService.GetPO();
            string spot100 = JsonConvert.SerializeObject(quests.SpotQuests[100]);
            quests.SpotQuests[999] = new List<QuestPO> { new QuestPO { Id = 1 } };
            // Writes straight to the account: the quest part with an extra spot 999, plus a part
            // named RetiredServicePO. The empty callbacks ignore the outcome, and three frames let
            // the write finish.
            PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest { Data = new Dictionary<string, string> { { "QuestServicePO", JsonConvert.SerializeObject(quests) }, { "RetiredServicePO", "{}" } } }, r => { }, e => { });
            Frames(3);

            // A fresh folder holding the old custom id logs in to the same account. Its remote
            // data is newer, so it wins.
            NewInstall("fresh", customId);

            Assert.Contains("ServerData is newer. Use remote save", log.ToString());
            Assert.Equal(1234, Get<CurrencyService>().GetCurrency(CurrencyType.SC).Amount);
            // Spot 100's quests come back as uploaded, despite the extra spot and part. No lesson
            // is active, and the restored state is written to the new local save.
            Assert.Equal(spot100, JsonConvert.SerializeObject(Get<QuestService>().GetPO().SpotQuests[100]));
            Assert.Null(Get<LessonService>().ActiveLesson);
            Assert.Equal(1234, SavedSc());
        }

        [Fact]
        public void ALocalSaveThatCannotBeParsedIsReplacedByANewOne()
        {
            PlayThroughTheLessons();
            Get<CurrencyService>().AddCurrency(CurrencyType.SC, 1234);
            Frames(3);
            // Truncated JSON, so the next start can't parse the save.
            File.WriteAllText(SaveFilePath(), "{ \"PlayFabId\": ");

            Boot();

            Assert.Contains("Failed to parse local save", log.ToString());
            Assert.Contains("No local save found. Create empty", log.ToString());
            // After the empty save is created, the 1234 SC are back and are written to the new
            // local save.
            Assert.Equal(1234, Get<CurrencyService>().GetCurrency(CurrencyType.SC).Amount);
            Assert.Equal(1234, SavedSc());
        }

        [Fact]
        public void LeaderboardsRankTheSubmittedScoresAndOpenARowsPlayer()
        {
            string first = Get<PlayFabService>().PlayFabId;
            Get<PlayerService>().AddXp(500);
            // Read after AddXp, because the statistic is compared with the player's total XP
            // rather than the 500 added.
            int firstXp = Get<PlayerService>().Xp;
            Get<LeaderboardService>().SubmitLeaderBoardScore(LeaderboardId.Spot_100, 70);
            Frames(2);
            NewInstall("second", null);
            string second = Get<PlayFabService>().PlayFabId;
            Get<PlayerService>().AddXp(900);
            Get<LeaderboardService>().SubmitLeaderBoardScore(LeaderboardId.Spot_100, 40);
            Frames(2);

            // Global ranking follows XP, so the second player (900 added) leads. The spot board
            // follows the submitted score, so 70 beats 40.
            PlayFabLeaderboardVO ranking = LoadLeaderboard(LeaderboardId.GlobalRanking);
            Assert.Equal(new[] { second, first }, ranking.Top3Entries.Select(e => e.PlayFabId));
            PlayFabLeaderboardVO spotRanking = LoadLeaderboard(LeaderboardId.Spot_100);
            Assert.Equal(new[] { first, second }, spotRanking.Top3Entries.Select(e => e.PlayFabId));
            // The current player is the second one, placed second on the spot board, and OwnRank
            // gives 1.
            Assert.Equal(1, spotRanking.OwnRank);

            GetPlayerCombinedInfoResultPayload profile = null;
            Get<PlayFabService>().PlayerProfileResult += (success, payload) => profile = payload;
            // Opens the top row's player, who is the first player, and expects their profile to
            // carry the BestFisherman statistic equal to their XP.
            Get<PlayFabService>().GetOtherPlayerProfile(spotRanking.Top3Entries[0].PlayFabId);
            Frames(2);
            Assert.Equal(first, profile.AccountInfo.PlayFabId);
            Assert.Contains(profile.PlayerStatistics, s => s.StatisticName == "BestFisherman" && s.Value == firstXp);
        }

        [Fact]
        public void ALeaderboardShownToAGuestAsksForANameOnceASession()
        {
            ChangeNameAskPopupView ask = null;
            ChangeNamePopupView name = null;
            RankingLayerView ranking = null;
            // Rebuilds the popup layer and the ranking layer after each Boot, so the views are
            // injected from the current start's container.
            Action scene = () =>
            {
                GameObject layer = new GameObject("PopupLayer");
                ask = Prefab<ChangeNameAskPopupView>(layer);
                name = Prefab<ChangeNamePopupView>(layer);
                Game.SceneContainer.Inject(layer.AddComponent<PopupLayerController>());
                ranking = Prefab<RankingLayerView>(null);
            };

            scene();
            // A guest sees the ask popup. After No, a second showing in the same session does not
            // ask again.
            ranking.SetProperties();
            Assert.True(ask.gameObject.activeSelf);
            ask.NoButton.onClick.Invoke();
            ranking.SetProperties();
            Assert.False(ask.gameObject.activeSelf);

            // A new start asks again; Yes leads to the name popup.
            Boot();
            scene();
            ranking.SetProperties();
            // Yes closes the ask popup and opens the name popup. OK saves the name, and the popup
            // closes once the answer arrives two frames later.
            ask.YesButton.onClick.Invoke();
            Assert.False(ask.gameObject.activeSelf);
            Assert.True(name.gameObject.activeSelf);
            name.PlayerNameInput.text = "Angler";
            name.OkButton.onClick.Invoke();
            Frames(2);
            Assert.False(name.gameObject.activeSelf);

            // A player with a name of their own is not asked.
            Boot();
            scene();
            ranking.SetProperties();
            // A player who has chosen a name is not asked, and a few more frames raise no
            // exception.
            Assert.False(ask.gameObject.activeSelf);
            Frames(4);
            Assert.Empty(EngineLoop.Exceptions);
        }

        [Fact]
        public void ChangeNamePopupSavesTheName()
        {
            ChangeNamePopupView popup = OpenChangeNamePopup();

            popup.PlayerNameInput.text = "Angler";
            popup.OkButton.onClick.Invoke();
            Frames(2);

            Assert.False(popup.gameObject.activeSelf);
            // The name is stored both on the server account and in the local save.
            Assert.Equal("Angler", (string)ServerAccount()["DisplayName"]);
            Assert.Equal("Angler", (string)SaveFile()["DisplayName"]);
        }

        [Fact]
        public void ChangeNamePopupShowsTheAlertWhenTheNameIsTaken()
        {
            // The first player takes the name. The second install then tries it in lower case and
            // gets the not-available alert.
            Get<PlayFabService>().UpdateUserTitleDisplayName("Angler", false);
            Frames(2);
            NewInstall("second", null);
            ChangeNamePopupView popup = OpenChangeNamePopup();
            string guestName = popup.PlayerNameInput.text;

            AlertPopupProperties alert = AlertAfterOk(popup, "angler");

            Assert.Equal(L10N.GetTextId("Error_UsernameNotAvailable"), alert.Copy);
            // The input goes back to the guest name, and the second account keeps no display name.
            // The alert's OK makes the input usable again.
            Assert.Equal(guestName, popup.PlayerNameInput.text);
            Assert.Null((string)ServerAccount()["DisplayName"]);
            alert.OkButtonAction();
            Assert.True(popup.PlayerNameInput.interactable);
        }

        [Fact]
        public void ChangeNamePopupShowsTheErrorAlertWhenTheNameIsEmpty()
        {
            ChangeNamePopupView popup = OpenChangeNamePopup();

            AlertPopupProperties alert = AlertAfterOk(popup, "");

            // An empty name yields an alert whose copy is the raw error name, and the popup stays
            // open.
            Assert.Equal("InvalidParams", alert.Copy);
            Assert.True(popup.gameObject.activeSelf);
        }

        [Fact]
        public void ChoosingALanguageSavesItAndRebuildsTheSceneInIt()
        {
            LanguageListItemView view = Prefab<LanguageListItemView>(null);
            view.SetProperties("German");

            AlertQuestionPopupProperties question = null;
            Get<OpenPopupSignal>().Listen(p => question = p.PopupProperties as AlertQuestionPopupProperties);
            view.SelectButton.onClick.Invoke();
            // Yes rebuilds the scene in the chosen language. RunUntilLoaded waits for the rebuild,
            // which makes the second scene build.
            question.YesButtonAction();
            Frames(1);
            Assert.True(Game.RunUntilLoaded(120f));

            Assert.Equal(2, Game.SceneBuildCount);
            // The choice is kept in PlayerPrefs, and both the UI texts and the fish names come
            // from the new language.
            Assert.Equal("German", PlayerPrefs.GetString("SavedLanguage"));
            Assert.Equal("German", L10N.CurrentLanguage);
            Assert.Equal("Ja", L10N.GetTextId("Common_Yes"));
            Assert.Equal("Zackenbarsch", Get<StringFactory>().GetFishName(1001, false));
            Assert.Equal("Nicht genug Münzen", L10N.GetTextId("OutOfCurrencyPopup_Title_SC"));
            Assert.Empty(EngineLoop.Exceptions);
        }

        /// <summary>
        /// Starts the game on a new device folder (same PlayFab server); with a custom id the
        /// device's PlayerPrefs hold it, as after a restore.
        /// </summary>
        private void NewInstall(string name, string customId)
        {
            // Only the persistent folder changes. The server folder stays, so both installs share
            // the same accounts.
            Environment.SetEnvironmentVariable("BRILETEC_PERSISTENT_DATA_PATH", Path.Combine(Folder, name));
            if (customId != null)
                PlayerPrefs.SetString("AuthenticatonCustomId", customId);
            // Cleared so log assertions see only the messages from this start.
            log.GetStringBuilder().Clear();
            Boot();
        }

        private static string SaveFilePath()
        {
            // Inside the current persistent folder, so after NewInstall it points at the new
            // install's save.
            return Path.Combine(Application.persistentDataPath, "Briletec_mainstate.sav");
        }

        private static JObject SaveFile()
        {
            return JObject.Parse(File.ReadAllText(SaveFilePath()));
        }

        private static int SavedSc()
        {
            JToken sc = SaveFile().SelectToken("CurrencyServicePO.Currency.100.Amount");
            // Gives 0 when the save has no such amount yet.
            return sc == null ? 0 : (int)sc;
        }

        private JObject ServerAccount()
        {
            JObject server = JObject.Parse(File.ReadAllText(Path.Combine(Folder, "server", "server.json")));
            // First throws if the current player has no account record on the server.
            return (JObject)server["Accounts"].First(a => (string)a["PlayFabId"] == Get<PlayFabService>().PlayFabId);
        }

        /// <summary>
        /// What LeaderBoardListWidget does: loads with the local best score and waits for the answer.
        /// </summary>
        private static PlayFabLeaderboardVO LoadLeaderboard(LeaderboardId leaderboardId)
        {
            PlayFabLeaderboardService service = Get<PlayFabLeaderboardService>();
            PlayFabLeaderboardVO loaded = null;
            Action<bool, PlayFabLeaderboardVO> onLoaded = (success, vo) => loaded = vo;
            // The handler is removed after four frames so it doesn't outlive this load. NotNull
            // fails if no answer arrived in that time.
            service.LeaderbardLoaded += onLoaded;
            service.LoadLeaderboard(leaderboardId, Get<LeaderboardService>().GetCurrentScoreForLeaderboard(leaderboardId));
            Frames(4);
            service.LeaderbardLoaded -= onLoaded;
            Assert.NotNull(loaded);
            return loaded;
        }

        /// <summary>
        /// The popup as its prefab holds it, opened as PopupLayerController opens it.
        /// </summary>
        private static ChangeNamePopupView OpenChangeNamePopup()
        {
            ChangeNamePopupView view = Prefab<ChangeNamePopupView>(null);
            // Opened with null properties, as the popup controller opens it.
            view.SetProperties(null);
            return view;
        }

        private static AlertPopupProperties AlertAfterOk(ChangeNamePopupView popup, string name)
        {
            AlertPopupProperties alert = null;
            // Keeps the last alert opened after OK. The input is disabled until the answer
            // arrives, two frames later.
            Get<OpenPopupSignal>().Listen(p => alert = p.PopupProperties as AlertPopupProperties);
            popup.PlayerNameInput.text = name;
            popup.OkButton.onClick.Invoke();
            Assert.False(popup.PlayerNameInput.interactable);
            Frames(2);
            Assert.NotNull(alert);
            return alert;
        }
    }
}
