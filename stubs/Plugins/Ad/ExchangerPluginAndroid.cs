// Stand-in for the ad-exchange (offer wall) plug-in: prints what it is asked and counts it.
using System;

namespace ObveZa.Android.Ad
{
	public static class ExchangerPluginAndroid
	{
		/// <summary>
		/// Calls of ShowFullScreen.
		/// </summary>
		public static int count;

		/// <summary>
		/// Shows the full-screen offer.
		/// </summary>
		public static void ShowFullScreen(bool a, bool b)
		{
			count++;
			UnityEngine.Engine.Out.WriteLine("[ad] ExchangerPluginAndroid.ShowFullScreen " + a + " " + b);
		}
	}
}
