// Stand-in for NGUI's UILabel: a widget showing text.
using UnityEngine;

public class UILabel : UIWidget
{
	public string text = "";

	/// <summary>
	/// The most lines shown; 0 means no limit.
	/// </summary>
	public int maxLineCount;
}
