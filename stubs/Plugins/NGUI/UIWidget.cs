// Stand-in for NGUI's UIWidget: the base of drawn UI elements (colour, alpha, depth, texture).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	static Texture placeholderTexture;

	public Color color = Color.white;
	public int depth;

	/// <summary>
	/// The alpha of color.
	/// </summary>
	public float alpha
	{
		get
		{
			return color.a;
		}
		set
		{
			Color c = color;
			c.a = value;
			color = c;
		}
	}

	/// <summary>
	/// Nothing is drawn here, so every widget answers the same blank 1x1 placeholder.
	/// </summary>
	public virtual Texture mainTexture
	{
		get
		{
			if (placeholderTexture == null)
			{
				placeholderTexture = new Texture2D(1, 1);
			}
			return placeholderTexture;
		}
	}
}
