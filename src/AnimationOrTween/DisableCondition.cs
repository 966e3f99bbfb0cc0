using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Type of action to take on animation completion.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// These values mirror Direction, so the same -1/0/+1 numbers line up across both enums;
		/// renumber neither alone.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
