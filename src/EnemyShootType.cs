// How an enemy bullet moves; Stone bullets fall and are not stopped by what they hit.
public enum EnemyShootType
{
	ShootStraight,
	ShootCannon,
	ShootFollow,
	Stone
}
