// Stand-in for the maker's analytics plug-in (page view): at Start it sends its page; here it prints
// and records it.
using System;

namespace ObveZa.Android.Analytics
{
	public class AnalyticsPageView : UnityEngine.MonoBehaviour
	{
		/// <summary>
		/// Page views sent, and the last page sent.
		/// </summary>
		public static int count;
		public static string lastPage;

		public string page;

		void Start()
		{
			count++;
			lastPage = page;
			UnityEngine.Engine.Out.WriteLine("[analytics] page " + page);
		}
	}
}
