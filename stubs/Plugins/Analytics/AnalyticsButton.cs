// Stand-in for the maker's analytics plug-in (button event): on OnClick it sends its category,
// action and label; here it prints and records them.
using System;

namespace ObveZa.Android.Analytics
{
	public class AnalyticsButton : UnityEngine.MonoBehaviour
	{
		/// <summary>
		/// Events sent, and the last one as "category/action/label".
		/// </summary>
		public static int count;
		public static string last;

		public string category;
		public string action;
		public string label;

		void OnClick()
		{
			count++;
			last = category + "/" + action + "/" + label;
			UnityEngine.Engine.Out.WriteLine("[analytics] event " + last);
		}
	}
}
