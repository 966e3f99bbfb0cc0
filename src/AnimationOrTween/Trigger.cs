/*
 * Names the events that can start a tween; values count up from zero in declaration order, so
 * OnSelectFalse is 13.
 */
using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Tween trigger event types.
	/// </summary>

	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
