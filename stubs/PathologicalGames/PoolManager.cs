// Stand-in for the pool plug-in's PoolManager: the pools of the scene by name.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict ();

		static PoolManager ()
		{
			Engine.Resetting += Pools.Clear;
		}
	}

	// The pools by name; a pool adds itself when created and leaves when its object is destroyed.
	public class SpawnPoolsDict
	{
		readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool> ();

		public SpawnPool this [string poolName] {
			get {
				SpawnPool pool;
				if (!pools.TryGetValue (poolName, out pool) || pool == null)
					throw new KeyNotFoundException ("PoolManager: no pool named " + poolName);
				return pool;
			}
		}

		internal void Add (SpawnPool pool)
		{
			pools [pool.poolName] = pool;
		}

		internal void Remove (SpawnPool pool)
		{
			SpawnPool current;
			if (pools.TryGetValue (pool.poolName, out current) && (object)current == pool)
				pools.Remove (pool.poolName);
		}

		internal void Clear ()
		{
			pools.Clear ();
		}
	}
}
