// Stand-in for the DirectTap icon-ad plug-in: the spot where its icon ad shows; prints and counts Create.
using System;

namespace ObveZa.Android.Ad
{
	public class DirectTapIconTarget : UnityEngine.MonoBehaviour
	{
		/// <summary>
		/// Calls of Create.
		/// </summary>
		public static int count;

		/// <summary>
		/// Shows the icon ad at this object.
		/// </summary>
		public void Create()
		{
			count++;
			UnityEngine.Engine.Out.WriteLine("[ad] DirectTapIconTarget.Create " + name);
		}
	}
}
