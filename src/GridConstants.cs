/*
 * Holds one shared read-only float, TURNLENGTH, set to 0.3.
 */
using UnityEngine;

namespace Briletec{
	public class GridConstants
	{
		public static readonly float TURNLENGTH = 0.3f;
	}
	   
}
