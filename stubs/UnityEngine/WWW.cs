// Stand-in for the engine's WWW/WWWForm (real HTTP through HttpClient), Texture, Texture2D and Shader.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>> ();

		public void AddField (string fieldName, string value) { fields.Add (new KeyValuePair<string, string> (fieldName, value)); }
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient () { Timeout = TimeSpan.FromSeconds (30) };
		readonly Task task;
		volatile bool done;
		byte[] data = new byte[0];
		string err;
		Texture2D tex;

		public WWW (string url) : this (url, null) { }

		public WWW (string url, WWWForm form)
		{
			task = Task.Run (async () => {
				try {
					HttpResponseMessage r = form == null ? await client.GetAsync (url)
						: await client.PostAsync (url, new FormUrlEncodedContent (form.fields));
					data = await r.Content.ReadAsByteArrayAsync ();
					if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
				} catch (Exception ex) {
					err = ex.GetBaseException ().Message;
				}
				done = true;
			});
		}

		// Blocks until the answer is in (at most ms): a loopback request fits in one frame, however fast the host steps.
		internal bool WaitDone (int ms) { task.Wait (ms); return done; }

		public string error { get { return done ? err : null; } }

		public string text { get { return done ? Encoding.UTF8.GetString (data) : ""; } }

		public Texture2D texture
		{
			get {
				// An empty texture that ignores the downloaded bytes, unlike Unity, which decodes
				// the image into it.
				if (tex == null) tex = new Texture2D ();
				return tex;
			}
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Shader : Object
	{
		public static Shader Find (string name)
		{
			// Any name gives a new shader here, unlike Unity, which returns null when no shader
			// has that name.
			Shader s = new Shader ();
			s.name = name;
			return s;
		}
	}
}
