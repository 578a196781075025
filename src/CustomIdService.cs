/*
 * Keeps a per-install identifier in PlayerPrefs and, when one is saved, also sets it as CustomId
 * and as the tracking user id.
 */
using System;
using UnityEngine;
using Zenject;

namespace Briletec
{
	public class CustomIdService
	{
		[Inject]
		private TrackingService trackingService;

		private const string PP_CUSTOM_ID = "AuthenticatonCustomId";

		public string CustomId { get; private set; }

		private void SetCustomId(string id)
		{
			CustomId = id;
			trackingService.SetUserId(id);
		}

		public string GenerateCustomId()
		{
			return System.Guid.NewGuid().ToString();
		}

		public string LoadCustomIdPlayerPrefs()
		{
			return PlayerPrefs.GetString(PP_CUSTOM_ID, null);
		}

		public void SaveCustomIdPlayerPrefs(string id)
		{
			PlayerPrefs.SetString(PP_CUSTOM_ID, id);
			PlayerPrefs.Save();
			// Saving is the only path in this class that sets CustomId or the tracking user id;
			// ResetCustomId clears the key and CustomId but not tracking.
			SetCustomId(id);
		}

		public void ResetCustomId()
		{
			PlayerPrefs.DeleteKey(PP_CUSTOM_ID);
			CustomId = null;
		}
	}
}
