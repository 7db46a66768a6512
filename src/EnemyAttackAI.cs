/*
 * Passes a TargetTracker's player-detection events on to the EnemyAI on the same object, choosing
 * the action by its aiType.
 */
using UnityEngine;

public class EnemyAttackAI : MonoBase
{
	public PathologicalGames.TargetTracker tracker;
	public EnemyAI enemyAI;

	// Use this for initialization
	void Start () {
		tracker = GetComponent<PathologicalGames.TargetTracker>();
	}

	public void OnDetectedPlayer(Songoku songoku)
	{
		switch(enemyAI.aiType)
		{
			case EnemyAIType.Walk_Detected:
			enemyAI.WalkDetectedAction();
			break;

			case EnemyAIType.Slient_Detected:
			enemyAI.SlientDetectedAction();
			break;
		}
	}

	/// <summary>
	/// Losing the player still triggers SlientDetectedAction for that type; walking enemies do
	/// nothing.
	/// </summary>
	public void OnNotDetectedPlayer(Songoku songoku)
	{
		switch(enemyAI.aiType)
		{
			case EnemyAIType.Walk_Detected:
			break;

			case EnemyAIType.Slient_Detected:
			enemyAI.SlientDetectedAction();
			break;
		}
	}
}
