// Stand-in for Unity's Screen: a 480x800 portrait phone screen.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width
		{
			get { return 480; }
		}

		public static int height
		{
			get { return 800; }
		}
	}
}
