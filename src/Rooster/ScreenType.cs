// The more-games screen layout: NORMAL rows, or PORTRAIT rows (the itemP prefab).
namespace Rooster
{
	public enum ScreenType
	{
		NORMAL,
		PORTRAIT
	}
}
