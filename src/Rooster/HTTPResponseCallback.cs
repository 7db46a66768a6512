// What an HTTP request hands its callback: the response text.
namespace Rooster
{
	public class HTTPResponseCallback
	{
		public string json;
	}
}
