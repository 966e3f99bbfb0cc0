/*
 * Eases a label toward currentValue, closing half the gap each frame and snapping once within one;
 * a lower value snaps immediately.
 */
using UnityEngine;

/// <summary>
/// 数字スコアを滑らかに見せる処理
/// </summary>
public class Score : MonoBehaviour
{
	public UILabel numberLabel;
		
	public int currentValue;
	private float workValue;
		
	void Start(){}
		
	void Update()
	{
		// 毎フレーム、現在のデータ値から作業値へ、差分の50%ずつ加算する
		workValue += (currentValue - workValue) * 0.5f;
		// 誤差を修正する。
		if(currentValue - 1 <= workValue)
			workValue = currentValue;
		// UILabel に作業値を設定する
		numberLabel.text = ((int)workValue).ToString();
	}
}
