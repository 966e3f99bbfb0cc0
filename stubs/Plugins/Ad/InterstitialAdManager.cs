// Stand-in for the maker's full-screen (interstitial) ad plug-in: prints what it is asked and counts it.
using System;
using ObveZa.MonoBehaviour.Singleton;

namespace ObveZa.Android.Ad
{
	public class InterstitialAdManager : DontDestroySingleton<InterstitialAdManager>
	{
		/// <summary>
		/// Calls of AutoShowCreate.
		/// </summary>
		public static int count;

		/// <summary>
		/// Loads a full-screen ad and shows it once loaded.
		/// </summary>
		public void AutoShowCreate()
		{
			count++;
			UnityEngine.Engine.Out.WriteLine("[ad] InterstitialAdManager.AutoShowCreate");
		}
	}
}
