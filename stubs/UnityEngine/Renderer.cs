// Stand-in for Unity's Renderer: holds the material the scripts swap; nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material materialValue;

		public Material material
		{
			get { return materialValue; }
			set { materialValue = value; }
		}
	}
}
