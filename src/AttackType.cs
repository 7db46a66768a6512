// How a tree gun fires its bullets.
public enum AttackType
{
	Normal,
	Physic,
	PhysicBulletMultiDirection,
	PhysicBulletRotation,
	PhysicType2
}
