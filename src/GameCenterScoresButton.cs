/*
 * Button that deactivates its own GameObject once base Awake finishes.
 */
using UnityEngine;

namespace Briletec
{
	public class GameCenterScoresButton : DefaultButton
	{
		protected override void Awake()
		{
			base.Awake();
			gameObject.SetActive(false);
		}
	}
}
