/*
 * Runs the overridable Execute hook once inside a single coroutine that ends immediately, and
 * returns it as a one-item list.
 */
using System.Collections.Generic;
using System.Collections;
using Zenject;

namespace Briletec
{
	public class AStep
	{
		public AStep()
		{
		}

		public List<IEnumerator> GetSteps()
		{
			return new List<IEnumerator> {
				this.ExecuteStep ()
			};
		}

		private IEnumerator ExecuteStep()
		{
			this.Execute ();
			yield break;
		}

		protected virtual void Execute()
		{
		}
	}
}
