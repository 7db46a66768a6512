// What an enemy does when it detects the player.
public enum EnemyAIType
{
	Walk_Detected,
	Slient_Detected
}
