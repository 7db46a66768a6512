/*
 * Builds request parameters: CreateData pairs keys with values by position, and GenerateURL turns
 * a dictionary into a query string.
 */
using System.Collections.Generic;
using System.Linq;

namespace Rooster
{
	public class HTTPData
	{
		public static Dictionary<string, string> CreateData (string[] keys, string[] values)
		{
			// Mismatched counts give an empty dictionary, not null; a repeated key makes
			// Dictionary.Add throw.
			if (keys.Length < values.Length || keys.Length > values.Length) {
				return new Dictionary<string, string> ();
			}
			Dictionary<string, string> data = new Dictionary<string, string> ();
			for (int i = 0; i < keys.Length; i++) {
				data.Add (keys [i],values[i]);
			}
			return data;
		}

		public static string GenerateURL (Dictionary<string, string> data)
		{
			// {a:1, b:2} gives "?a=1&b=2", and an empty dictionary gives just "?".
			string static_url = "?"+string.Join("&",data.Select (x => x.Key + "=" + x.Value).ToArray());
			return static_url;
		}
	}
}
