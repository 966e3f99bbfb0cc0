// Stand-in for the Facebook plug-in's Android calls: init, and showDialog, which here completes the
// post at once and raises FacebookManager.dialogCompletedWithUrlEvent with the new post's address.
using System;
using System.Collections.Generic;

public static class FacebookAndroid
{
	/// <summary>
	/// Calls of init, and dialogs shown.
	/// </summary>
	public static int initCount;
	public static int count;

	public static void init()
	{
		initCount++;
		UnityEngine.Engine.Out.WriteLine("[facebook] init");
	}

	public static void showDialog(string dialogType, Dictionary<string, string> parameters)
	{
		count++;
		string link = "";
		if (parameters != null && parameters.ContainsKey("link"))
		{
			link = parameters["link"];
		}
		UnityEngine.Engine.Out.WriteLine("[facebook] showDialog " + dialogType + " " + link);
		string url = link + "?post_id=" + count;
		FacebookManager.OnDialogCompleted(url);
	}
}
