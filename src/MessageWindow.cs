using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// メッセージウインドウ
/// Shows a text and the window's buttons; the window is open while its object is active.
/// TutorialWindow derives from it with its own Awake, Start and Update, so nothing here relies on
/// them.
/// </summary>
public class MessageWindow : MonoBehaviour
{
	/// <summary>
	/// 本文のラベル
	/// </summary>
	public UILabel textMesh;
	/// <summary>
	/// ウインドウのボタン（Open(int[]) の番号はこのリストの順番）
	/// </summary>
	public List<GameObject> buttons = new List<GameObject>();

	/// <summary>
	/// 本文
	/// </summary>
	public string text
	{
		get
		{
			return textMesh.text;
		}
		set
		{
			textMesh.text = value;
		}
	}

	/// <summary>
	/// 開閉フラグ　true で開く、false で閉じる
	/// </summary>
	public bool openFlag
	{
		get
		{
			return gameObject.activeSelf;
		}
		set
		{
			if(value)
			{
				Open();
			}
			else
			{
				Close();
			}
		}
	}

	/// <summary>
	/// 全てのボタンを表示して開く
	/// </summary>
	public void Open()
	{
		for(int i = 0; i < buttons.Count; i++)
		{
			SetButtonActive(i, true);
		}
		Show();
	}

	/// <summary>
	/// 指定した番号のボタンだけを表示して開く
	/// </summary>
	/// <param name="buttonIndexes">表示するボタンの番号</param>
	public void Open(int[] buttonIndexes)
	{
		for(int i = 0; i < buttons.Count; i++)
		{
			SetButtonActive(i, System.Array.IndexOf(buttonIndexes, i) >= 0);
		}
		Show();
	}

	/// <summary>
	/// 閉じる（ウインドウの閉じる・OKボタンから）
	/// </summary>
	public void Close()
	{
		if(gameObject.activeSelf)
		{
			gameObject.SetActive(false);
		}
	}

	void Show()
	{
		if(!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
	}

	void SetButtonActive(int index, bool active)
	{
		if(buttons[index] != null && buttons[index].activeSelf != active)
		{
			buttons[index].SetActive(active);
		}
	}
}
