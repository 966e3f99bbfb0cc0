// Stand-in for Unity's Material, Texture and Texture2D: named assets with no pixels.
namespace UnityEngine
{
	public class Material : Object
	{
		// Unity's Material(string) takes shader source; here the text is just the material's name.
		public Material(string name)
		{
			objectName = name;
		}

		// For hosts that make one by reflection.
		Material()
		{
		}
	}

	public class Texture : Object
	{
		internal int widthValue;
		internal int heightValue;

		public virtual int width
		{
			get { return widthValue; }
		}

		public virtual int height
		{
			get { return heightValue; }
		}
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			widthValue = width;
			heightValue = height;
		}
	}
}
