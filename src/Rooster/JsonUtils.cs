// Reads a JSON text into a plain class over its public fields (System.Text.Json).
using System.Text.Json;

namespace Rooster
{
	public static class JsonUtils
	{
		private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static T ParserDataFromJsonString<T> (string json)
		{
			return JsonSerializer.Deserialize<T> (json, options);
		}
	}
}
