// The studio server's cross-ads switches; both off by default.
namespace Rooster
{
	public class CrossAdsConfig
	{
		public bool googlePlus;
		public bool interShow;
	}
}
