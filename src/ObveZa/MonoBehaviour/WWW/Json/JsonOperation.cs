// One JSON request of the ObveZa library part: a form POST to the game's web server and its JSON answer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;

namespace ObveZa.MonoBehaviour.WWW.Json
{
	/// <summary>
	/// Posts its fields with UnityEngine.WWW, then calls every success action (an answer) or every
	/// failure action (an error).
	/// </summary>
	public class JsonOperation
	{
		public List<Action> success = new List<Action>();
		public List<Action> failure = new List<Action>();

		public string url { get; private set; }
		public string[] keysAndValues { get; private set; }
		public bool isDone { get; private set; }
		public string text { get; private set; }
		public string error { get; private set; }

		public JsonOperation(string url, string[] keysAndValues)
		{
			this.url = url;
			this.keysAndValues = keysAndValues ?? new string[0];
		}

		/// <summary>
		/// Sends the request in a coroutine on Global.mono.
		/// </summary>
		public void Start()
		{
			isDone = false;
			text = null;
			error = null;
			global::Global.mono.StartCoroutine(Send());
		}

		private IEnumerator Send()
		{
			UnityEngine.WWWForm form = new UnityEngine.WWWForm();
			for (int i = 0; i + 1 < keysAndValues.Length; i += 2)
			{
				form.AddField(keysAndValues[i], keysAndValues[i + 1] ?? string.Empty);
			}
			UnityEngine.WWW www = new UnityEngine.WWW(url, form);
			while (!www.isDone)
			{
				yield return null;
			}
			isDone = true;
			if (string.IsNullOrEmpty(www.error))
			{
				text = www.text;
				Call(success);
			}
			else
			{
				error = www.error;
				Call(failure);
			}
		}

		private static void Call(List<Action> actions)
		{
			if (actions == null)
			{
				return;
			}
			foreach (Action action in actions.ToArray())
			{
				action();
			}
		}

		/// <summary>
		/// The answer parsed as T; default when there is none or it doesn't parse.
		/// </summary>
		public T GetJson<T>()
		{
			if (string.IsNullOrEmpty(text))
			{
				return default(T);
			}
			try
			{
				return JsonConvert.DeserializeObject<T>(text);
			}
			catch (JsonException)
			{
				return default(T);
			}
		}

		/// <summary>
		/// Logs the address, the fields and the answer or error.
		/// </summary>
		public void DebugLog()
		{
			StringBuilder fields = new StringBuilder();
			for (int i = 0; i + 1 < keysAndValues.Length; i += 2)
			{
				if (fields.Length > 0)
				{
					fields.Append('&');
				}
				fields.Append(keysAndValues[i]).Append('=').Append(keysAndValues[i + 1]);
			}
			string result = error != null ? "error: " + error : "answer: " + text;
			UnityEngine.Debug.Log("JsonOperation " + url + " [" + fields + "] " + result);
		}
	}
}
