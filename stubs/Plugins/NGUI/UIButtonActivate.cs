// Stand-in for NGUI's UIButtonActivate: a click switches the target object on (or off). A closed
// window is an inactive object, which takes no message, so a button opens it this way.
using UnityEngine;

public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick()
	{
		if (target != null)
		{
			target.SetActive(state);
		}
	}
}
