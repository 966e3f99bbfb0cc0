// Stand-in for NGUI's TweenAlpha: tweens the alpha of the object's UIWidget, or else of its UIPanel.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Sample(float factor)
	{
		float value = Mathf.Lerp(from, to, factor);
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
		{
			widget.alpha = value;
			return;
		}
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			panel.alpha = value;
		}
	}
}
