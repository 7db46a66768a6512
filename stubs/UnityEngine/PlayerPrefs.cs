// Stand-in for the engine's PlayerPrefs: ints in memory, saved to a text file by the host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values = new Dictionary<string, int> ();

		public static void SetInt (string key, int value) { values[key] = value; }

		public static int GetInt (string key)
		{
			int v;
			return values.TryGetValue (key, out v) ? v : 0;
		}

		public static void DeleteKey (string key) { values.Remove (key); }

		public static void DeleteAll () { values.Clear (); }

		// File format: one entry a line, "key <tab> value", the key as base64 of its UTF-8 bytes.
		internal static void Load (string path)
		{
			values.Clear ();
			if (!File.Exists (path)) return;
			foreach (string line in File.ReadAllLines (path)) {
				string[] p = line.Split ('\t');
				if (p.Length == 2)
					values[Encoding.UTF8.GetString (Convert.FromBase64String (p[0]))] = int.Parse (p[1], CultureInfo.InvariantCulture);
			}
		}

		internal static void SaveTo (string path)
		{
			StringBuilder sb = new StringBuilder ();
			foreach (KeyValuePair<string, int> e in values)
				sb.Append (Convert.ToBase64String (Encoding.UTF8.GetBytes (e.Key)) + "\t" + e.Value.ToString (CultureInfo.InvariantCulture) + "\n");
			File.WriteAllText (path, sb.ToString ());
		}
	}
}
