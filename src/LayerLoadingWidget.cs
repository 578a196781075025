/*
 * Switches a layer's loading view between a spinner and a failure message with a retry button;
 * retry restores the spinner, then raises OnRetry.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Briletec
{
	/// <summary>
	/// Layer Loading Widget
	/// </summary>
	public class LayerLoadingWidget : MonoBehaviour
	{
		public GameObject LoadingCircle;

		public TextMeshProUGUI LoadingFailedText;

		public Button RetryButton;

		/// <summary>
		/// The empty delegate lets OnRetry be invoked without subscribers.
		/// </summary>
		public event Action OnRetry = () => { };

		#region UnityMethod

		private void Awake()
		{
			RetryButton.onClick.AddListener(OnRetryLoading);
		}

		#endregion

		#region PrivateFunction

		private void OnRetryLoading()
		{
			// Showing the spinner first lets a listener that fails at once switch back to the
			// failure view.
			ShowLoading();
			OnRetry();
		}

		#endregion

		#region PublicFunction

		public void ShowLoading()
		{
			gameObject.SetActive(true);
			LoadingCircle.SetActive(true);
			LoadingFailedText.gameObject.SetActive(false);
			RetryButton.gameObject.SetActive(false);
		}

		/// <summary>
		/// Does not activate the object, so after Hide this view stays hidden.
		/// </summary>
		public void ShowLoadingFailed()
		{
			LoadingCircle.SetActive(false);
			LoadingFailedText.gameObject.SetActive(true);
			RetryButton.gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		#endregion
	}
}
