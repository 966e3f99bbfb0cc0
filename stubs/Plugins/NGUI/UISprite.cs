// Stand-in for NGUI's UISprite: a widget showing one named sprite of an atlas.
using UnityEngine;

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;

	/// <summary>
	/// The shown part of a filled sprite, 0 to 1.
	/// </summary>
	public float fillAmount = 1f;

	/// <summary>
	/// The sprite's rectangle on its atlas texture, in texture units: the whole placeholder texture.
	/// </summary>
	public Rect outerUV
	{
		get
		{
			return new Rect(0f, 0f, 1f, 1f);
		}
	}
}
