using UnityEngine;
using System.Collections;

/// <summary>
/// ハートの演出
/// PlayAnimation swells the heart and shrinks it back, then sends the method to the target.
/// </summary>
public class Heart : MonoBehaviour
{
	/// <summary>
	/// 演出時間（秒）
	/// </summary>
	private const float animationTime = 0.5f;
	/// <summary>
	/// 最大の拡大率（1 で 2 倍）
	/// </summary>
	private const float scaleRate = 0.5f;

	private bool playFlag = false;

	/// <summary>
	/// 演出を再生し、終わったら target に method を送る
	/// </summary>
	public void PlayAnimation(GameObject target, string method)
	{
		// A second request while playing is dropped, so the message is sent once.
		if(playFlag)
		{
			return;
		}
		playFlag = true;
		StartCoroutine(Animation(target, method));
	}

	IEnumerator Animation(GameObject target, string method)
	{
		Vector3 baseScale = transform.localScale;
		float timer = 0f;
		while(timer < animationTime)
		{
			timer += Time.deltaTime;
			// Grows to the peak at half time and back to the start size at the end.
			float rate = Mathf.Sin(Mathf.PI * Mathf.Clamp01(timer / animationTime));
			transform.localScale = baseScale * (1f + scaleRate * rate);
			yield return null;
		}
		transform.localScale = baseScale;
		playFlag = false;
		target.SendMessage(method);
	}
}
