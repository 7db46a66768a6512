/*
 * Marks a death zone and holds the point to respawn from.
 */
using UnityEngine;

public class AreaDeath : ItemBase
{
	public Transform rebornPoint;
}
