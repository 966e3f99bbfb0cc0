using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Type of action to take on animation completion.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing is 0, so it is the default for an unset field.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
