// The screen names logged to analytics.
public enum ScreenTrack
{
	MenuScene,
	MapScene,
	ShopScene,
	MainGameScene
}
