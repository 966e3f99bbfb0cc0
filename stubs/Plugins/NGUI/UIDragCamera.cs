// Stand-in for NGUI's UIDragCamera: a collider whose drags scroll a UIDraggableCamera.
using UnityEngine;

public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;
}
