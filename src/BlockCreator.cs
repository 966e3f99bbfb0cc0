using UnityEngine;

/// <summary>
/// An empty MonoBehaviour. Start and Update do nothing.
/// </summary>
public class BlockCreator : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
