// Stand-in for NGUI's UIAtlas: the texture sheet sprites are cut from.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
