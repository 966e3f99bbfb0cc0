using UnityEngine;
using System.Runtime.CompilerServices;

namespace AnimationOrTween
{
	/// <summary>
	/// Tween direction: reverse, toggle, or forward.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Reverse and Forward are exact negatives of each other. Code that casts a Direction to
		/// int gets -1, 0 or +1, so keep these values fixed.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
