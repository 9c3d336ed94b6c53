// Stand-in for the engine's WWW: a real HTTP GET (HttpClient, which honours HTTP_PROXY) that a
// coroutine waits for; a picture comes back as a blank placeholder texture.
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient ();
		volatile bool done;

		public string text { get; private set; }
		public string error { get; private set; }

		public bool isDone {
			get { return done; }
		}

		public Texture2D texture {
			get { return new Texture2D (); }
		}

		public WWW (string url)
		{
			Task.Run (async () => {
				try {
					HttpResponseMessage response = await client.GetAsync (url);
					text = await response.Content.ReadAsStringAsync ();
					if (!response.IsSuccessStatusCode)
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
				} catch (Exception e) {
					error = e.Message;
				}
				done = true;
			});
		}

		public static string EscapeURL (string s)
		{
			return WebUtility.UrlEncode (s);
		}
	}
}
