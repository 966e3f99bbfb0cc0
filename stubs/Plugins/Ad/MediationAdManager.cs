// Stand-in for the maker's ad mediation plug-in: prints what it is asked and counts it.
using System;

namespace ObveZa.Android.Ad
{
	public static class MediationAdManager
	{
		/// <summary>
		/// Calls of DestroyAd.
		/// </summary>
		public static int count;

		/// <summary>
		/// Releases the shown ads before the app quits.
		/// </summary>
		public static void DestroyAd()
		{
			count++;
			UnityEngine.Engine.Out.WriteLine("[ad] MediationAdManager.DestroyAd");
		}
	}
}
