// Which way a cannon bullet flies.
public enum CannonAttackType
{
	BulletLeft,
	BulletRight
}
