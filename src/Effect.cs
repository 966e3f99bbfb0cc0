using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Effect : MonoBehaviour 
{
	public const float TIME = 0.3f;
	public const float DELAY = 0.3f;
	
	
	[System.Serializable]
	public class EffectLevel
	{
		public int combo;
		public string spriteName;
	}
	
	public List<EffectLevel> effectLevel;
	
	
	public UISprite sprite;
	
	public TweenColor color;
	
	
	
	/// <summary>
	/// effectLevel must be sorted by rising combo. The entry chosen is the last whose combo is at
	/// or below the given combo. Below the first threshold nothing shows.
	/// </summary>
	public void TweenEffect(int combo)
	{
		if(effectLevel == null)
		{
			return;
		}
		
		if(effectLevel[0].combo > combo)
		{
			return;
		}
		
		if(sprite == null)
		{
			return;
		}
		
		for(int i = 0;i < effectLevel.Count; i++)
		{
			if(effectLevel[i] != null && (i == effectLevel.Count - 1 || effectLevel[i + 1] != null))
			{
				if(effectLevel[i].combo <= combo
					&& (i == effectLevel.Count - 1 || combo < effectLevel[i+1].combo))
				{
					if(sprite != null)
					{
						
						color.Reset();
						color.enabled = false;
						
						sprite.spriteName = effectLevel[i].spriteName;
						
						// Sizes the sprite to its atlas pixel size so it is not stretched.
						sprite.gameObject.transform.localScale = new Vector3(sprite.outerUV.width * sprite.mainTexture.width, sprite.outerUV.height * sprite.mainTexture.height, sprite.gameObject.transform.localScale.z);
						sprite.alpha = 1;
						
						// Starts almost at zero, not at zero, so the scale tween grows it from a
						// point.
						gameObject.transform.localScale = Vector3.one * 0.0001f;
						
						
						Hashtable _iTweenData = new Hashtable();
						_iTweenData.Add ("x", 1);
						_iTweenData.Add ("y", 1);
						_iTweenData.Add ("z", 1);
						_iTweenData.Add("time", TIME);
						_iTweenData.Add("islocal", true);
						_iTweenData.Add("oncomplete", "FinishScale");
						iTween.ScaleTo(this.gameObject,_iTweenData);
					
							
						
					}
					
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// The color tween is held until the scale tween ends, so the fade starts after the pop.
	/// </summary>
	void FinishScale()
	{
		if(color == null)
		{
			return;
		}
		
		color.enabled = true;
	}

	
	
}
