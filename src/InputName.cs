/*
 * Copies one label's text into another label every frame.
 */
using UnityEngine;

public class InputName : MonoBehaviour
{
 
	public UILabel textMesh;
	public UILabel uiLabel;

	void Start()
	{
	}
     
	void Update()
	{
        UpdateInput();
	}

	void UpdateInput()
	{
		textMesh.text = uiLabel.text;

	}
}
