/*
 * Asynchronous step that picks the active save game from the local and remote candidates held in
 * SaveGameModel, after copying PlayFab statistics into the leaderboard cache. With no remote save,
 * the local save wins. Otherwise, blank local ids are filled from the remote save, and the remote
 * save wins unless the title id and PlayFab id both match and the remote data version is not
 * newer. UseLocal and UseRemote each clear both candidates and signal completion.
 */
using UnityEngine;
using Zenject;
using PlayFab.ClientModels;

namespace Briletec
{
	public class ResolveAccountConflictsStep : AAsyncStep
	{
		[Inject]
		private SaveGameModel saveGameModel;

		[Inject]
		private SavegameDataObserver savegameDataObserver;

		[Inject]
		private PlayFabService playFabService;

		[Inject]
		private PlayFabLeaderboardService playFabLeaderboardService;

		[Inject]
		private LeaderboardService leaderboardService;
	
		protected override void Execute()
		{
			Debug.Log("ResolveAccountConflictsStep");

			BriletecSaveGame localSave = saveGameModel.InitialLocalSaveGame;
			BriletecSaveGame remoteSave = saveGameModel.InitialRemoteLocalSaveGame;

			// save leaderboard cache
			if (playFabService.InitialPlayerStatistics != null)
			{
				foreach (var stat in playFabService.InitialPlayerStatistics)
				{
					var leaderboardId = playFabLeaderboardService.GetLeaderboardIdFromStatistic(stat.StatisticName);
					// Statistics whose name maps to an id of 0 or less are ignored, and a later
					// statistic with the same id overwrites an earlier one.
					if (leaderboardId > 0)
					{
						leaderboardService.leaderboardCache[leaderboardId] = stat.Value;
					}
				}
			}

			// player is logged in. Resolve local and remote accounts
			if (remoteSave != null)
			{
				Debug.Log("Player logged in. Resolve accounts:");
				Debug.Log("Local save PlayFabTitleId: " + localSave.PlayFabTitleId + " PlayFabId: " + localSave.PlayFabId + " UserDataVersion " + localSave.UserDataVersion);
				Debug.Log("Remote save PlayFabTitleId: " + remoteSave.PlayFabTitleId + " PlayFabId: " + remoteSave.PlayFabId + " UserDataVersion " + remoteSave.UserDataVersion);

				// Filling blank ids from the remote save makes a never-linked local save count as
				// the same account in the checks below.
				if (string.IsNullOrEmpty(localSave.PlayFabId))
				{
					Debug.Log("local savegame does not have a PlayFabId. Set to current login");
					localSave.PlayFabId = remoteSave.PlayFabId;
				}
				if (string.IsNullOrEmpty(localSave.PlayFabTitleId))
				{
					Debug.Log("local savegame does not have a PlayFabTitleId. Set to current login");
					localSave.PlayFabTitleId = remoteSave.PlayFabTitleId;
				}

				if (localSave.PlayFabTitleId == remoteSave.PlayFabTitleId)
				{
					if (localSave.PlayFabId == remoteSave.PlayFabId)
					{
						Debug.Log("Local and remote account match!");
						// Equal versions keep the local save: local 5 and remote 5 uses local,
						// while remote 6 uses remote.
						if (remoteSave.UserDataVersion > localSave.UserDataVersion)
						{
							Debug.LogWarning("ServerData is newer. Use remote save");
							UseRemote();
						}
						else
						{
							Debug.LogWarning("Local matches the remote data version. Use local save");
							UseLocal();
						}
					}
					else
					{
						Debug.LogWarning("Local and remote account have different PlayFabId. Use remote save");
						UseRemote();
					}
				}
				else
				{
					Debug.LogWarning("Local and remote account have different TitleId. Use remote save");
					UseRemote();
				}
			}
			else // player is not logged in. Use local user data
			{
				Debug.LogWarning("Player not logged in. Use local save");
				UseLocal();
			}
		}

		private void UseLocal()
		{
			saveGameModel.ActiveSaveGame = saveGameModel.InitialLocalSaveGame;
			saveGameModel.InitialLocalSaveGame = null;
			saveGameModel.InitialRemoteLocalSaveGame = null;
			// Local wins here, so the observer's remote save is triggered, while UseRemote
			// triggers the local save instead.
			savegameDataObserver.SaveAllRemote();
			OnComplete();
		}

		private void UseRemote()
		{
			saveGameModel.ActiveSaveGame = saveGameModel.InitialRemoteLocalSaveGame;
			saveGameModel.InitialLocalSaveGame = null;
			saveGameModel.InitialRemoteLocalSaveGame = null;
			savegameDataObserver.SaveAllLocal(true);
			// OnComplete is called before the data version and display name are stored locally, so
			// those two writes happen after completion is signalled.
			OnComplete();

			if(playFabService.IsLoggedIn)
			{
				savegameDataObserver.SaveDataVersionLocal(playFabService.UserDataVersion);
				savegameDataObserver.SaveDisplayNameLocal(playFabService.AccountInfo.TitleInfo.DisplayName);
			}
		}
	}
}
