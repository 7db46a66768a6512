// Stand-in for the engine's PlayerPrefs: ints, floats and strings in memory, saved to a text file by the host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object> ();

		public static void SetInt (string key, int value) { values[key] = value; }

		public static void SetFloat (string key, float value) { values[key] = value; }

		public static void SetString (string key, string value) { values[key] = value ?? ""; }

		public static int GetInt (string key) { return GetInt (key, 0); }

		public static int GetInt (string key, int defaultValue)
		{
			object v;
			return values.TryGetValue (key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat (string key) { return GetFloat (key, 0f); }

		public static float GetFloat (string key, float defaultValue)
		{
			object v;
			return values.TryGetValue (key, out v) && v is float ? (float)v : defaultValue;
		}

		public static string GetString (string key) { return GetString (key, ""); }

		public static string GetString (string key, string defaultValue)
		{
			object v;
			return values.TryGetValue (key, out v) && v is string ? (string)v : defaultValue;
		}

		public static bool HasKey (string key) { return values.ContainsKey (key); }

		public static void DeleteKey (string key) { values.Remove (key); }

		public static void DeleteAll () { values.Clear (); }

		public static void Save () { }

		// File format: one entry a line, "i|f|s <tab> key <tab> value"; keys and strings kept as the game's encoded form.
		internal static void Load (string path)
		{
			values.Clear ();
			if (!File.Exists (path)) return;
			foreach (string line in File.ReadAllLines (path)) {
				string[] p = line.Split ('\t');
				if (p.Length != 3) continue;
				string key = EncryptManager.decode (p[1]);
				if (p[0] == "i") values[key] = int.Parse (p[2], CultureInfo.InvariantCulture);
				else if (p[0] == "f") values[key] = float.Parse (p[2], CultureInfo.InvariantCulture);
				else values[key] = EncryptManager.decode (p[2]);
			}
		}

		internal static void SaveTo (string path)
		{
			StringBuilder sb = new StringBuilder ();
			foreach (KeyValuePair<string, object> e in values) {
				string key = EncryptManager.encode (e.Key);
				if (e.Value is int) sb.Append ("i\t" + key + "\t" + ((int)e.Value).ToString (CultureInfo.InvariantCulture));
				else if (e.Value is float) sb.Append ("f\t" + key + "\t" + ((float)e.Value).ToString ("R", CultureInfo.InvariantCulture));
				else sb.Append ("s\t" + key + "\t" + EncryptManager.encode ((string)e.Value));
				sb.Append ('\n');
			}
			File.WriteAllText (path, sb.ToString ());
		}
	}
}
