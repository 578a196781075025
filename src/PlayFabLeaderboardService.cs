/*
 * Maps game leaderboard ids to PlayFab statistic names, submits scores whenever the score-changed
 * signal fires, and builds a leaderboard view from two parallel PlayFab requests: the top three
 * entries and up to twenty entries around the player. Both responses fill one shared pending
 * object, and CheckComplete finishes only once both lists are set. If the local score beats the
 * server's score, the local score is submitted once and the load repeats; if the reload still
 * shows a lower remote score, the load fails. Finished loads are cached for 60 seconds per
 * leaderboard and reported through LeaderbardLoaded, which passes false and null on any failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Zenject;

namespace Briletec
{
	public class PlayFabLeaderboardService : IInitializable
	{
		[Inject] private PlayFabService playFabService;

		[Inject] LeaderBoardScoreChangedSignal leaderBoardScoreChangedSignal;

		private readonly PlayerProfileViewConstraints profileConstraints = new PlayerProfileViewConstraints {ShowDisplayName = true, ShowAvatarUrl = true};
		/// <summary>
		/// Starts with an empty handler, so raising the event needs no null check even when nobody
		/// has subscribed.
		/// </summary>
		public event Action<bool, PlayFabLeaderboardVO> LeaderbardLoaded = (a, b) => { };

		private readonly Dictionary<LeaderboardId, string> registedLeaderboards = new Dictionary<LeaderboardId, string>();
		/// <summary>
		/// The load in progress, or null when none is. Request callbacks compare the object they
		/// captured against this field, so responses from a replaced or finished load are dropped.
		/// </summary>
		private PlayFabLeaderboardVO leaderboardToLoad;
		private int currentLocalScore;
		private Dictionary<LeaderboardId, PlayFabLeaderboardVO> leaderboardCache = new Dictionary<LeaderboardId, PlayFabLeaderboardVO>();
		/// <summary>
		/// True while reloading after a corrective score submit, so a second mismatch fails instead
		/// of submitting and reloading again without end.
		/// </summary>
		private bool isRefreshAfterScoreUpdate;
		public bool AskedForNameChangeThisSession;

		public void Initialize()
		{
			registedLeaderboards[LeaderboardId.GlobalRanking] = "BestFisherman";
			registedLeaderboards[LeaderboardId.Spot_100] = "Spot_100";
			registedLeaderboards[LeaderboardId.Spot_101] = "Spot_101";
			registedLeaderboards[LeaderboardId.Spot_102] = "Spot_102";
			registedLeaderboards[LeaderboardId.Spot_103] = "Spot_103";
			registedLeaderboards[LeaderboardId.Spot_104] = "Spot_104";
			registedLeaderboards[LeaderboardId.Spot_105] = "Spot_105";
			registedLeaderboards[LeaderboardId.Spot_106] = "Spot_106";
			registedLeaderboards[LeaderboardId.Spot_107] = "Spot_107";
			registedLeaderboards[LeaderboardId.Spot_108] = "Spot_108";
			registedLeaderboards[LeaderboardId.Spot_109] = "Spot_109";
			registedLeaderboards[LeaderboardId.Spot_110] = "Spot_110";
			registedLeaderboards[LeaderboardId.SuccessRate] = "SuccessRate";
			leaderBoardScoreChangedSignal.Listen(OnSubmitLeaderBoardScore);
		}

		public bool HasLeaderboard(LeaderboardId leaderboardId)
		{
			return GetPlatformLeaderbordId(leaderboardId) != null;
		}

		public LeaderboardId GetLeaderboardIdFromStatistic(string statisticName)
		{
			// If no statistic matches, the default key/value pair is returned, so the result is
			// the default LeaderboardId value rather than an error.
			return registedLeaderboards.FirstOrDefault(x => x.Value == statisticName).Key;
		}

		public string GetPlatformLeaderbordId(LeaderboardId leaderboardId)
		{
			string name;
			registedLeaderboards.TryGetValue(leaderboardId, out name);
			return name;
		}

		private void OnSubmitLeaderBoardScore(LeaderBoardScoreChangedSignal.Parameter parameter)
		{
			SubmitScore(parameter.LeaderboardId, parameter.Score);
		}

		private void SubmitScore(LeaderboardId leaderboardId, int score, Action<UpdatePlayerStatisticsResult> resultCallback = null, Action<PlayFabError> errorCallback = null)
		{
			// Submits made while logged out are dropped without a retry or an error callback.
			if (!playFabService.IsLoggedIn)
			{
				return;
			}

			if (!HasLeaderboard(leaderboardId))
				return;

			string platformLeaderbordId = GetPlatformLeaderbordId(leaderboardId);
			var request = new UpdatePlayerStatisticsRequest
			{
				Statistics = new List<StatisticUpdate>
				{
					new StatisticUpdate
					{
						StatisticName = platformLeaderbordId,
						Value = score
					}
				}
			};
			// Callers that pass no error callback get the default one, which only logs the error.
			PlayFabClientAPI.UpdatePlayerStatistics(request, resultCallback, errorCallback ?? OnSubmitScoreError);
		}

		private void OnSubmitScoreError(PlayFabError playFabError)
		{
			Debug.Log("OnSubmitScoreError " + playFabError);
		}

		public void LoadLeaderboard(LeaderboardId leaderboardId, int localScore)
		{
			if (!playFabService.IsLoggedIn)
			{
				LoadLeaderboardFailed();
				return;
			}

			if (!HasLeaderboard(leaderboardId))
			{
				LoadLeaderboardFailed();
				return;
			}

			var platformLeaderbordId = GetPlatformLeaderbordId(leaderboardId);
			PlayFabLeaderboardVO cachedLeaderboard;
			leaderboardCache.TryGetValue(leaderboardId, out cachedLeaderboard);

			// Uses the cache only if the entry is unexpired and its server score equals the
			// caller's score. For example, a cached RemoteScore of 500 with a localScore of 520
			// forces a fresh fetch.
			if (cachedLeaderboard != null && cachedLeaderboard.ValidUntil > DateTime.Now && cachedLeaderboard.RemoteScore == localScore)
			{
				LoadLeaderboardSuccess(cachedLeaderboard);
				return;
			}

			// Clears the stale entry, so a reload triggered from CheckComplete always fetches
			// instead of hitting an old cache entry.
			leaderboardCache[leaderboardId] = null;
			isRefreshAfterScoreUpdate = false;
			currentLocalScore = localScore;
			leaderboardToLoad = new PlayFabLeaderboardVO(leaderboardId);
			// Both requests run at once. Whichever returns second completes the load in
			// CheckComplete, so arrival order does not matter.
			GetLeaderboard(platformLeaderbordId);
			GetLeaderboardAroundPlayer(platformLeaderbordId);
		}

		private void GetLeaderboard(string statisticName)
		{
			var request = new GetLeaderboardRequest
			{
				StatisticName = statisticName,
				StartPosition = 0,
				MaxResultsCount = 3,
				ProfileConstraints = profileConstraints
			};
			// Captured so the callbacks can tell whether this load is still the current one when
			// the response arrives.
			var target = leaderboardToLoad;
			PlayFabClientAPI.GetLeaderboard(request,
				r => { if (target == leaderboardToLoad) OnGetLeaderboardSuccess(r); },
				e => { if (target == leaderboardToLoad) OnGetLeaderboardError(e); });
		}

		private void OnGetLeaderboardSuccess(GetLeaderboardResult leaderboardResult)
		{
			if (leaderboardToLoad != null)
			{
				leaderboardToLoad.Top3Entries = leaderboardResult.Leaderboard;
				CheckComplete();
			}
		}

		private void OnGetLeaderboardError(PlayFabError playFabError)
		{
			Debug.Log("OnGetLeaderboardError" + playFabError);
			LoadLeaderboardFailed();
		}

		private void GetLeaderboardAroundPlayer(string statisticName)
		{
			var request = new GetLeaderboardAroundPlayerRequest
			{
				StatisticName = statisticName,
				MaxResultsCount = 20,
				ProfileConstraints = profileConstraints
			};
			var target = leaderboardToLoad;
			PlayFabClientAPI.GetLeaderboardAroundPlayer(request,
				r => { if (target == leaderboardToLoad) OnGetLeaderboardAroundPlayerSuccess(r); },
				e => { if (target == leaderboardToLoad) OnGetLeaderboardAroundPlayerError(e); });
		}

		private void OnGetLeaderboardAroundPlayerSuccess(GetLeaderboardAroundPlayerResult leaderboardResult)
		{
			if (leaderboardToLoad != null)
			{
				leaderboardToLoad.MainEntries = new List<PlayerLeaderboardEntry>();

				foreach (var e in leaderboardResult.Leaderboard)
				{
					// Only the player's own row sets RemoteScore and OwnRank. If the player is not
					// in the results, RemoteScore stays 0.
					if (e.PlayFabId == playFabService.PlayFabId)
					{
						leaderboardToLoad.RemoteScore = e.StatValue;
						leaderboardToLoad.OwnRank = e.Position;
					}

					// Positions are zero-based. Rows 0 to 2 already appear in Top3Entries, so they
					// are skipped here to avoid showing them twice.
					if (e.Position > 2)
						leaderboardToLoad.MainEntries.Add(e);
				}

				CheckComplete();
			}
		}

		private void OnGetLeaderboardAroundPlayerError(PlayFabError playFabError)
		{
			Debug.Log("OnGetLeaderboardAroundPlayerError" + playFabError);
			LoadLeaderboardFailed();
		}

		private void CheckComplete()
		{
			if (leaderboardToLoad == null)
				return;

			if (leaderboardToLoad.Top3Entries != null && leaderboardToLoad.MainEntries != null)
			{
				// Example: currentLocalScore 520 and RemoteScore 500 means the server is behind.
				// The first time, the score is submitted and the load repeats; on the repeat, the
				// load fails.
				if (currentLocalScore > leaderboardToLoad.RemoteScore)
				{
					if (isRefreshAfterScoreUpdate)
					{
						LoadLeaderboardFailed();
					}
					else
					{
						// Clearing both lists marks the pending load as incomplete while the
						// submit and reload are in flight.
						leaderboardToLoad.Top3Entries = null;
						leaderboardToLoad.MainEntries = null;
						isRefreshAfterScoreUpdate = true;
						SubmitScore(leaderboardToLoad.LeaderboardId,
							currentLocalScore,
							result =>
							{
								// The reload resets isRefreshAfterScoreUpdate to false, so it is
								// set again once the reload has started.
								LoadLeaderboard(leaderboardToLoad.LeaderboardId, currentLocalScore);
								isRefreshAfterScoreUpdate = true;
							},
							result => { LoadLeaderboardFailed(); }
						);
					}
				}
				else
				{
					leaderboardToLoad.IsTop3Split = false;
					// A split means the around-player rows do not follow straight after the top
					// three. If the first such row has position 3, the ranks are contiguous; any
					// other position shows a gap. Empty MainEntries leaves IsTop3Split false.
					var entryFollowingTop = leaderboardToLoad.MainEntries.FirstOrDefault();

					if (entryFollowingTop != null)
						leaderboardToLoad.IsTop3Split = entryFollowingTop.Position != 3;

					LoadLeaderboardSuccess(leaderboardToLoad);
				}
			}
		}

		private void LoadLeaderboardSuccess(PlayFabLeaderboardVO leaderboardVO)
		{
			// Cached entries stay valid for 60 seconds, measured in local time.
			leaderboardVO.ValidUntil = DateTime.Now.AddSeconds(60);
			leaderboardCache[leaderboardVO.LeaderboardId] = leaderboardVO;
			// Clearing the pending load makes any late request callback fail its target check.
			leaderboardToLoad = null;
			LeaderbardLoaded(true, leaderboardVO);
		}

		private void LoadLeaderboardFailed()
		{
			isRefreshAfterScoreUpdate = false;
			// Resetting the score and the flag leaves no state from a failed load behind for the
			// next LoadLeaderboard call.
			currentLocalScore = 0;
			leaderboardToLoad = null;
			LeaderbardLoaded(false, null);
		}
	}

	/// <summary>
	/// Holds the result of one leaderboard load. Its list fields stay null until the matching
	/// PlayFab response arrives, which CheckComplete uses to detect completion.
	/// </summary>
	public class PlayFabLeaderboardVO
	{
		public readonly LeaderboardId LeaderboardId;
		public DateTime ValidUntil;
		public int RemoteScore;
		public int OwnRank;
		public bool IsTop3Split;
		public List<PlayerLeaderboardEntry> Top3Entries;
		public List<PlayerLeaderboardEntry> MainEntries;

		public PlayFabLeaderboardVO(LeaderboardId leaderboardId)
		{
			LeaderboardId = leaderboardId;
		}
	}
}
