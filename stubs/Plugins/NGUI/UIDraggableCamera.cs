// Stand-in for NGUI's UIDraggableCamera: a camera the player scrolls by dragging.
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
}
