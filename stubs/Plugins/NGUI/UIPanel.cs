// Stand-in for NGUI's UIPanel: the holder of widgets; its alpha fades all of them.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}
