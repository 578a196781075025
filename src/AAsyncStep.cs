using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Zenject;

namespace Briletec
{
	/// <summary>
	/// Base of the loading steps that finish later than they start, e.g. on a login answer. The
	/// step counts as done once OnComplete has run; until then its enumerator yields every frame.
	/// </summary>
	public abstract class AAsyncStep
	{
		[Inject]
		protected CoroutineRunner coroutineRunner;

		[Inject]
		protected TrackingService trackingService;

		private bool isComplete;

		private Coroutine customTimeout;

		/// <summary>
		/// Returns one lazy enumerator like AStep, so Execute runs only when the caller first
		/// advances it; the enumerator ends on the frame after OnComplete, or at once when Execute
		/// completed the step itself.
		/// </summary>
		public List<IEnumerator> GetSteps()
		{
			return new List<IEnumerator> {
				this.ExecuteStep ()
			};
		}

		private IEnumerator ExecuteStep()
		{
			this.Execute ();
			while (!this.isComplete) {
				yield return null;
			}
		}

		protected abstract void Execute();

		/// <summary>
		/// Subclasses that override this call the base last, once their own clean-up is done.
		/// </summary>
		protected virtual void OnComplete()
		{
			this.isComplete = true;
		}

		/// <summary>
		/// Completes the step after the given seconds unless StopCustomTimeout is called first.
		/// Starting a new timeout replaces the running one.
		/// </summary>
		protected void StartCustomTimeout(float seconds, string name)
		{
			this.StopCustomTimeout ();
			this.customTimeout = this.coroutineRunner.StartCoroutine (this.CustomTimeout (seconds, name));
		}

		protected void StopCustomTimeout()
		{
			if (this.customTimeout != null) {
				this.coroutineRunner.StopCoroutine (this.customTimeout);
				this.customTimeout = null;
			}
		}

		private IEnumerator CustomTimeout(float seconds, string name)
		{
			yield return new WaitForSeconds (seconds);
			this.customTimeout = null;
			Debug.LogWarning ("Timeout: " + name);
			this.trackingService.TrackTimeout (name);
			// The virtual call lets a subclass drop its pending handlers before the step ends.
			this.OnComplete ();
		}
	}
}
