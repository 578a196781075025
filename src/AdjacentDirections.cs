using System.Collections.Generic;
using UnityEngine;

namespace Briletec {
	/// <summary>
	/// Unit offsets to neighbouring grid cells. TWO_AXIS holds the 4 orthogonal ones, and CIRCLE
	/// holds those same 4 first, then the 4 diagonals.
	/// </summary>
	public class AdjacentDirections {
		/// <summary>
		/// A list of the four adjacent sides)
		/// </summary>
		public static readonly
			List<Vector2> TWO_AXIS = new List<Vector2>
				{Vector2.up, Vector2.down, Vector2.left, Vector2.right};

		/// <summary>
		/// A list of all adjacent sides
		/// </summary>
		public static readonly
			List<Vector2> CIRCLE = new List<Vector2>
			{
				Vector2.up, Vector2.down, Vector2.left, Vector2.right,
				Vector2.up + Vector2.left, Vector2.up + Vector2.right, Vector2.down + Vector2.left,
				Vector2.down + Vector2.right
			};
	}
}
