// Stand-in for Unity's WWW and WWWForm: a real HTTP POST of the form (form-urlencoded) made in the
// background. So that runs repeat, requests go out one after another in the order made, and an
// answer always counts as arriving in the next frame: from then on isDone waits for it.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		static Task last = Task.CompletedTask;

		Task request;
		int frame;
		string textValue = "";
		string errorValue;

		public WWW(string url, WWWForm form)
		{
			frame = Engine.FrameCount;
			request = last = last.ContinueWith(async previous =>
			{
				try
				{
					using (HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields)))
					{
						textValue = await response.Content.ReadAsStringAsync();
						if (!response.IsSuccessStatusCode)
						{
							errorValue = (int)response.StatusCode + " " + response.ReasonPhrase;
						}
					}
				}
				catch (Exception e)
				{
					errorValue = e.Message;
				}
			}).Unwrap();
		}

		public bool isDone
		{
			get
			{
				if (Engine.FrameCount <= frame)
				{
					return false;
				}
				request.Wait();
				return true;
			}
		}

		public string text
		{
			get { return isDone ? textValue : ""; }
		}

		public string error
		{
			get { return isDone ? errorValue : null; }
		}
	}
}
