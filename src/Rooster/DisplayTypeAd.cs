// The size of an ad banner: small strip or big picture.
namespace Rooster
{
	public enum DisplayTypeAd
	{
		Small,
		Big
	}
}
