/*
 * Startup step that fills SaveGameModel.InitialLocalSaveGame from the "mainstate" save file. If
 * the file is absent or fails to load, it falls back to a fresh save tagged with the current
 * PlayFab title id.
 */
using System;
using UnityEngine;
using Zenject;

namespace Briletec
{
	public class LoadLocalSaveGameStep : AStep
	{
		[Inject]
		private SaveFileService saveFileService;

		[Inject]
		private SaveGameModel saveGameModel;

		[Inject]
		private PlayFabService playFabService;

		protected override void Execute()
		{
			Debug.Log("LoadLocalSaveGameStep");
			if (saveFileService.DoesSaveGameExist("mainstate"))
			{
				Debug.Log("Local save found");
				try
				{
					saveGameModel.InitialLocalSaveGame = saveFileService.LoadGame<BriletecSaveGame>("mainstate");
					Debug.Log("InitialLocalSaveGame PlayFabId: " + saveGameModel.InitialLocalSaveGame.PlayFabId + " UserDataVersion " + saveGameModel.InitialLocalSaveGame.UserDataVersion);
				}
				catch (Exception e)
				{
					Debug.Log("Failed to parse local save " + e);
					// A parse failure is logged and treated like a missing file, so the empty save
					// below replaces it.
					saveGameModel.InitialLocalSaveGame = null;
				}
			}

			if (saveGameModel.InitialLocalSaveGame == null)
			{
				Debug.Log("No local save found. Create empty");
				saveGameModel.InitialLocalSaveGame = new BriletecSaveGame(playFabService.PlayFabTitleId);
			}
		}
	}
}
