using UnityEngine;

public class StartManager : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Assumes a SceneManager2 is already in the scene; instance is null otherwise.
		SceneManager2.instance.Load( "Title" );
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
