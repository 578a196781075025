/*
 * Button that hides its own GameObject right after base Awake runs.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Briletec
{
	public class GameCenterAchievementButton : DefaultButton
	{
		protected override void Awake()
		{
			base.Awake();
			gameObject.SetActive(false);
		}
	}
}
