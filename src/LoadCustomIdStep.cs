/*
 * Loads the stored custom id, generates a GUID if it is missing or empty, then always saves it
 * again so it becomes active.
 */
using UnityEngine;
using Zenject;

namespace Briletec
{
	public class LoadCustomIdStep : AStep
	{
		[Inject]
		private CustomIdService customIdService;

		protected override void Execute()
		{
			string customId = customIdService.LoadCustomIdPlayerPrefs();
			if (string.IsNullOrEmpty(customId))
			{
				customId = customIdService.GenerateCustomId();
			}
			customIdService.SaveCustomIdPlayerPrefs(customId);
		}
	}
}
