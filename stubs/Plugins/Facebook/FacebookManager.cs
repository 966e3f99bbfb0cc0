// Stand-in for the Facebook plug-in's event holder: the events the plug-in raises.
using System;

public static class FacebookManager
{
	/// <summary>
	/// Raised when a dialog has posted, with the post's address.
	/// </summary>
	public static event Action<string> dialogCompletedWithUrlEvent;

	internal static void OnDialogCompleted(string url)
	{
		UnityEngine.Engine.Out.WriteLine("[facebook] posted " + url);
		if (dialogCompletedWithUrlEvent != null)
		{
			dialogCompletedWithUrlEvent(url);
		}
	}
}
