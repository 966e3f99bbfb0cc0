// Stand-in for NGUI's UITweener: the base of TweenColor, TweenScale and TweenAlpha. While enabled
// it advances each frame by Time.deltaTime / duration, forward or backward, and applies the value;
// at the end of a play it disables itself and messages callWhenFinished to eventReceiver.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float factor;
	bool forward = true;

	/// <summary>
	/// How far the tween is from its from value (0) to its to value (1).
	/// </summary>
	public float tweenFactor
	{
		get
		{
			return factor;
		}
		set
		{
			factor = Mathf.Clamp01(value);
			Sample(factor);
		}
	}

	/// <summary>
	/// Goes back to the start of the current direction and applies it.
	/// </summary>
	public void Reset()
	{
		tweenFactor = forward ? 0f : 1f;
	}

	/// <summary>
	/// Runs the tween towards its to value (forward) or its from value, from where it stands.
	/// </summary>
	public void Play(bool forward)
	{
		this.forward = forward;
		enabled = true;
	}

	protected void Update()
	{
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		tweenFactor = factor + (forward ? step : -step);
		if (forward ? factor >= 1f : factor <= 0f)
		{
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Applies the value at the given factor to the object.
	/// </summary>
	protected abstract void Sample(float factor);
}
