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

		public bool isDone { get { return done; } }

		// Blocks until the answer is in (at most ms): a loopback request fits in one frame, however fast the host steps.
		internal bool WaitDone (int ms) { task.Wait (ms); return done; }

		public string error { get { return done ? err : null; } }

		public byte[] bytes { get { return done ? data : new byte[0]; } }

		public string text { get { return done ? Encoding.UTF8.GetString (data) : ""; } }

		public Texture2D texture
		{
			get {
				if (tex == null) tex = Texture2D.FromBytes (bytes);
				return tex;
			}
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D (int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		// Width and height read from a PNG header, else 0.
		internal static Texture2D FromBytes (byte[] b)
		{
			bool png = b.Length >= 24 && b[0] == 0x89 && b[1] == (byte)'P' && b[2] == (byte)'N' && b[3] == (byte)'G';
			if (!png) return new Texture2D (0, 0);
			return new Texture2D (BigEndian (b, 16), BigEndian (b, 20));
		}

		static int BigEndian (byte[] b, int i) { return (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3]; }
	}

	public class Shader : Object
	{
		public static Shader Find (string name)
		{
			Shader s = new Shader ();
			s.name = name;
			return s;
		}
	}
}
