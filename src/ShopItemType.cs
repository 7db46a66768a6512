// What a shop row sells.
public enum ShopItemType
{
	Heart,
	Kame,
	Power
}
