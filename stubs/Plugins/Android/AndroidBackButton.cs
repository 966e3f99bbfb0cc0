// Stand-in for the maker's Android back-key plug-in: the back key opens the phone's quit dialog
// (print only); the back key again cancels it. Its positive button quits, its negative button closes
// it, its neutral button sends neutralMethod to neutralGameObject. The host presses them with
// PressPositive/PressNegative/PressNeutral.
using System;
using UnityEngine;

namespace ObveZa.Android
{
	public class AndroidBackButton : UnityEngine.MonoBehaviour
	{
		/// <summary>
		/// Times the dialog was shown.
		/// </summary>
		public static int count;

		public string title = "Quit";
		public string message = "Quit the game?";
		public string positiveText = "Yes";
		public string negativeText = "No";
		public string neutralText = "";
		public GameObject neutralGameObject;
		public string neutralMethod;

		/// <summary>
		/// Whether the dialog is open.
		/// </summary>
		public bool isShowing;

		void Update()
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				// The back key on an open dialog cancels it.
				if (isShowing)
				{
					PressNegative();
				}
				else
				{
					Show();
				}
			}
		}

		public void Show()
		{
			count++;
			isShowing = true;
			UnityEngine.Engine.Out.WriteLine("[android] back-key dialog: " + title + " / " + message + " [" + positiveText + "] [" + negativeText + "] [" + neutralText + "]");
		}

		public void PressPositive()
		{
			isShowing = false;
			UnityEngine.Engine.Out.WriteLine("[android] back-key dialog: " + positiveText);
			Application.Quit();
		}

		public void PressNegative()
		{
			isShowing = false;
			UnityEngine.Engine.Out.WriteLine("[android] back-key dialog: " + negativeText);
		}

		public void PressNeutral()
		{
			isShowing = false;
			UnityEngine.Engine.Out.WriteLine("[android] back-key dialog: " + neutralText);
			if (neutralGameObject != null && !string.IsNullOrEmpty(neutralMethod))
			{
				neutralGameObject.SendMessage(neutralMethod, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
