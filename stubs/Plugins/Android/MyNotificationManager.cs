// Stand-in for the maker's Android local-notification plug-in: a kept singleton that prints and
// records what it is asked to schedule.
using System;
using ObveZa.MonoBehaviour.Singleton;

namespace ObveZa.Android
{
	public class MyNotificationManager : DontDestroySingleton<MyNotificationManager>
	{
		/// <summary>
		/// Notifications scheduled, and the last one's id and delay in milliseconds.
		/// </summary>
		public static int count;
		public static int lastId;
		public static int lastDelay;

		/// <summary>
		/// Calls of Init, and the last argument given.
		/// </summary>
		public static int initCount;
		public static bool lastInit;

		/// <summary>
		/// Schedules notification id to show once, delay milliseconds from now.
		/// </summary>
		public void SetOneTimeNotificationFromApp(int id, int delay)
		{
			count++;
			lastId = id;
			lastDelay = delay;
			UnityEngine.Engine.Out.WriteLine("[notification] SetOneTimeNotificationFromApp " + id + " " + delay);
		}

		public void Init(bool value)
		{
			initCount++;
			lastInit = value;
			UnityEngine.Engine.Out.WriteLine("[notification] Init " + value);
		}
	}
}
