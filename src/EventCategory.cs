// The analytics event categories.
public enum EventCategory
{
	InAppSuccess,
	InAppFail,
	LevelFail,
	ClickReplayGameDefeat,
	ClickRelifeInDefeatScreen,
	BuyLife,
	BuyKame,
	BuyPower
}
