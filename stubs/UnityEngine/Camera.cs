// Stand-in for Unity's Camera: maps world x,y to the screen by offsetting them to its centre.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return new Vector3(position.x + Screen.width / 2, position.y + Screen.height / 2, position.z);
		}
	}
}
