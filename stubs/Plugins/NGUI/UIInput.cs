// Stand-in for NGUI's UIInput: a text field the player types into (the host sets text); the text is
// shown by its label (by default the first UILabel at or below the input).
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;

	string value = "";

	public string text
	{
		get
		{
			return value;
		}
		set
		{
			this.value = value;
			if (label == null)
			{
				label = GetComponentInChildren<UILabel>();
			}
			if (label != null)
			{
				label.text = value;
			}
		}
	}
}
