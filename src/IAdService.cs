/*
 * Rewarded video ads keyed by placement id, with the outcome delivered through the OnAdResult
 * event.
 */
namespace Briletec
{
	using System;

	public interface IAdService
	{
		event Action<AdResult, string> OnAdResult;

		bool IsRewardedVideoAvalible(string placementId);
		void ShowRewardedVideo(string placementId);
	}
}
