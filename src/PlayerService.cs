/*
 * Tracks the player's XP, the level derived from it, session and play-time totals, catch success
 * counts and rate-prompt state, and saves them through a PlayerServicePO. InitDefinitions must run
 * before any level query, because levels are indexes into the supplied definition list. XP changes
 * fire PlayerUpdatedSignal and persist at once. AddXp also fires a level-up signal and submits XP
 * to the global leaderboard. Catch results feed a success rate in thousandths. Loading from a PO
 * or from defaults both end in StartupChecks, which stamps first creation and counts a session.
 */
using System;
using System.Collections.Generic;
using Briletec.Definition;
using Briletec.Persistence;
using UnityEngine;
using Zenject;
using Application = UnityEngine.Application;

namespace Briletec
{
    public class PlayerService : PersistentModel<PlayerServicePO>, IInitializable
    {
        [Inject] private LevelUpSignal levelUpSignal;
        [Inject] private PlayerUpdatedSignal playerUpdatedSignal;
        [Inject] private LeaderboardService leaderboardService;
        [Inject] private ApplicationPauseStatusChangedSignal applicationPauseStatusChangedSignal;
        [Inject] private ApplicationService applicationService;

        private List<PlayerLevelDefinition> playerLevelDefinitions;
        /// <summary>
        /// Last valid index into playerLevelDefinitions; with three definitions it is 2.
        /// </summary>
        private int maxLevel;

        private int catchSuccessCount;
        private int catchFailCount;
        private int catchRate;
        private long accountCreationTimestamp;
        private int totalSessionCount;
        private int totalPlayTime;
        private string lastestVersion;

        public int Xp { get; private set; }
        public int RateMeShownCount { get; private set; }
        public bool HasRated { get; private set; }
        /// <summary>
        /// Not written to the PO, so it starts false on every run.
        /// </summary>
        public bool RateMeShownThisSession { get; private set; }

        /// <summary>
        /// Must run before any level or XP-for-level query, since those index
        /// playerLevelDefinitions and compare against maxLevel.
        /// </summary>
        public void InitDefinitions(PlayerLevelDefinitionList playerLevelDefinitionList)
        {
            playerLevelDefinitions = playerLevelDefinitionList.PlayerLevelDefinition;
            maxLevel = playerLevelDefinitions.Count - 1;
        }

        public void Initialize()
        {
            applicationPauseStatusChangedSignal.Listen(OnApplicationPauseStatusChanged);
        }

        private void OnApplicationPauseStatusChanged(ApplicationPauseStatusChangedSignal.Parameter parameter)
        {
            // Only pauses count: the ended session's seconds are added to the total and saved, and
            // a resume adds nothing.
            if (!parameter.IsPause) return;

            totalPlayTime += parameter.SessionTimeInSeconds;
            PersistModel();
        }

        public PlayerLevelDefinition GetPlayerLevelDefinition(int level)
        {
            return playerLevelDefinitions[level];
        }

        public int XpForThisLevel { get { return GetPlayerLevelDefinition(PlayerLevel).XpForLevel; } }
        public int XpForNextLevel { get {
            var level = PlayerLevel;
            // At the last level there is no next threshold, so 0 is returned.
            return level == maxLevel ? 0 : GetPlayerLevelDefinition(level + 1).XpForLevel;
        } }
        /// <summary>
        /// XP earned since this level's threshold; with thresholds 0, 100 and 250 and 120 XP, this
        /// is 120 - 100 = 20.
        /// </summary>
        public int XpProgressInThisLevel { get { return Xp - XpForThisLevel; } }

        public int PlayerLevel { get { return GetLevelForXp(Xp); } }
        /// <summary>
        /// The definitions must be sorted by ascending XpForLevel. The level is the index before
        /// the first threshold above the value. With thresholds 0, 100 and 250, XP 120 gives level
        /// 1. XP at or past the last threshold gives the last level, as the loop never breaks.
        /// </summary>
        public int GetLevelForXp(int value)
        {
            var lvl = maxLevel;
            for (var i = 0; i < playerLevelDefinitions.Count; i++)
            {
                var playerLvl = playerLevelDefinitions[i];
                if (playerLvl.XpForLevel <= value) continue;
                lvl = i - 1;
                break;
            }
            return lvl;
        }

        /// <summary>
        /// Replaces XP outright, without the level-up check or leaderboard submit that AddXp does.
        /// </summary>
        public void SetXp(int xpToSet)
        {
            Xp = xpToSet;
            playerUpdatedSignal.Fire();
            PersistModel();
        }

        public void AddXp(int xpToAdd)
        {
            // Level is read before and after the change, so one signal fires even when a single
            // grant crosses several levels.
            var playerLevelBeforeAdding = PlayerLevel;
            // Negative amounts are clamped to zero, so AddXp never lowers XP.
            Xp += Math.Max(0, xpToAdd);
            playerUpdatedSignal.Fire();
            PersistModel();

            if (PlayerLevel > playerLevelBeforeAdding)
            {
                levelUpSignal.Fire();
            }
            leaderboardService.SubmitLeaderBoardScore(LeaderboardId.GlobalRanking, Xp);
        }

        public bool IsBelowLevel2()
        {
            return PlayerLevel < 2;
        }

        public TimeSpan GetAccountAge()
        {
            // The creation time was stored with ToBinary, so FromBinary restores it before the
            // current time is subtracted.
            var loggedIn = DateTime.Now.Subtract(DateTime.FromBinary(accountCreationTimestamp));
            return loggedIn;
        }

        public int GetTotalSessionCount()
        {
            return totalSessionCount;
        }

        public int GetTotalPlayTime()
        {
            // Banked time from earlier pauses plus the seconds of the session still running.
            return totalPlayTime + applicationService.GetCurrentSessionTime();
        }

        public void RateMeShown()
        {
            RateMeShownThisSession = true;
            RateMeShownCount++;
            PersistModel();
        }

        public void UserHasRated()
        {
            HasRated = true;
            PersistModel();
        }

        public void CountCatchResult(bool success)
        {
            if (success)
            {
                catchSuccessCount++;
            }
            else
            {
                catchFailCount++;
            }

            // The rate is only submitted once there are 16 or more catches in total.
            if (GetTotalCatchCount() > 15)
            {
                leaderboardService.SubmitLeaderBoardScore(LeaderboardId.SuccessRate, GetCatchSuccessRate());
            }

            PersistModel();
        }

        private int GetTotalCatchCount()
        {
            return catchSuccessCount + catchFailCount;
        }

        public int GetCatchSuccessRate()
        {
            var total = GetTotalCatchCount();
            // With no catches the ratio is taken as 1, giving 1000. Otherwise it is successes over
            // total: 12 of 16 gives 0.75.
            var divider = (total == 0) ? 1 : (float) catchSuccessCount / total;
            // Scaled to thousandths and rounded, so 0.75 becomes 750.
            return Mathf.RoundToInt((divider) * 1000);
        }

        private void StartupChecks()
        {
            // Zero means no creation time was saved, so the account is stamped now; later loads
            // keep the first stamp.
            if (accountCreationTimestamp == 0)
            {
                accountCreationTimestamp = DateTime.Now.ToBinary();
            }
            // Runs on each load, so every start counts as one session.
            totalSessionCount++;
            lastestVersion = Application.version;
            PersistModel();
        }

        public override void FillFromPO(PlayerServicePO po)
        {
            Xp = po.Xp;
            accountCreationTimestamp = po.Created;
            totalSessionCount = po.Sessions;
            totalPlayTime = po.PlayTime;
            lastestVersion = po.Version;
            RateMeShownCount = po.RateCount;
            HasRated = po.Rated;
            catchSuccessCount = po.CatchSucces;
            catchFailCount = po.CatchFail;
            catchRate = po.CatchRate;
            // Runs after the fields are loaded, so it sees the saved creation stamp and session
            // count.
            StartupChecks();
        }

        public override void FillWithDefaults()
        {
            // With no save, the startup checks stamp the creation time and count the first
            // session.
            StartupChecks();
        }

        public override PlayerServicePO GetPO()
        {
            // Each field here pairs with one in FillFromPO; a value added to one must be added to
            // the other or it will not survive a reload.
            var po = new PlayerServicePO()
            {
                Xp = Xp,
                Created = accountCreationTimestamp,
                Sessions = totalSessionCount,
                PlayTime = totalPlayTime,
                Version = lastestVersion,
                RateCount = RateMeShownCount,
                Rated = HasRated,
                CatchSucces = catchSuccessCount,
                CatchFail = catchFailCount,
                CatchRate = catchRate
            };
            return po;
        }
    }
}
