// Stand-in for NGUI's UIRoot: the UI's top object, which scales the UI to the screen height.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public bool automatic = true;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;
}
