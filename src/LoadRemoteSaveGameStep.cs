/*
 * Startup step that rebuilds a save game from the PlayFab user data fetched at login and stores it
 * as SaveGameModel.InitialRemoteLocalSaveGame. It sets that value to null when there is no login
 * or no user data. Each entry is parsed as JSON into the type of the public BriletecSaveGame field
 * with the same name, then applied with SetPersistentObject.
 */
using System;
using System.Collections.Generic;
using Briletec.Persistence;
using PlayFab.ClientModels;
using Newtonsoft.Json;
using Zenject;
using UnityEngine;

namespace Briletec
{
	public class LoadRemoteSaveGameStep : AStep
	{
		[Inject]
		private SaveGameModel saveGameModel;

		[Inject]
		private PlayFabService playFabService;

		[Inject]
		private TrackingService trackingService;

		protected override void Execute()
		{
			Debug.Log("LoadRemoteSaveGameStep");
			if (playFabService.IsLoggedIn && 
			    playFabService.InitialUserData != null)
			{
				BriletecSaveGame remoteSave = new BriletecSaveGame(playFabService.PlayFabTitleId);
				// The save is put in the model before it is filled, so entries that are skipped
				// leave that part as the constructor made it.
				saveGameModel.InitialRemoteLocalSaveGame = remoteSave;
				remoteSave.PlayFabId = playFabService.PlayFabId;
				remoteSave.UserDataVersion = playFabService.UserDataVersion;

				foreach (KeyValuePair<string, UserDataRecord> userData in playFabService.InitialUserData)
				{
					string customDataName = userData.Key;
					UserDataRecord customData = userData.Value;

					if (customData != null)
					{
						// Each user-data key is looked up as a public field name of
						// BriletecSaveGame, and that field's type drives deserialization.
						System.Reflection.FieldInfo field = remoteSave.GetType().GetField(customDataName);
						if (field == null)
						{
							continue;
						}
						Type type = field.FieldType;
						PersistentObject deserializedProperty = null;
						try
						{
							deserializedProperty = JsonConvert.DeserializeObject(customData.Value, type) as PersistentObject;
						}
						catch (Exception)
						{
							// A malformed entry is tracked and skipped, and the remaining entries
							// are still processed.
							trackingService.TrackException("ParseRemoteSavegame");
						}
						// This is also null when the field's type is not a PersistentObject,
						// because the as-cast yields null.
						if (deserializedProperty != null)
						{
							remoteSave.SetPersistentObject(deserializedProperty);
						}
					}
				}
			}
			else
			{
				Debug.Log("No remote save found");
				saveGameModel.InitialRemoteLocalSaveGame = null;
			}
		}
	}
}
