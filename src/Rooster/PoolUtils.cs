/*
 * Thin wrappers over one PathologicalGames pool, selected by POOL_KEY. Objects spawn by prefab
 * transform or by name and return either the Transform or a component T taken from it. Despawn
 * happens at once or after a delay.
 */
using PathologicalGames;
using UnityEngine;

namespace Rooster
{
	public static class PoolUtils
	{
		public static string POOL_KEY = EncryptManager.decode("MwACQhI=");
		public static T Spawn<T> (Transform transform,Vector3 position, Quaternion rotation) where T : Component
		{
			Transform trans = PoolManager.Pools [POOL_KEY].Spawn (transform, position, rotation);
			// GetComponent gives null when the spawned object has no T.
			T obj = trans.GetComponent<T> ();
			return obj;
		}

		public static T Spawn<T> (string prefapName,Vector3 position, Quaternion rotation) where T : Component
		{
			Transform trans = PoolManager.Pools [POOL_KEY].Spawn (prefapName, position, rotation);
			T obj = trans.GetComponent<T> ();
			return obj;
		}

		public static Transform Spawn (string prefapName,Vector3 position, Quaternion rotation)
		{
			Transform trans = PoolManager.Pools [POOL_KEY].Spawn (prefapName, position, rotation);
			return trans;
		}

		public static Transform Spawn(Transform transform,Vector3 position, Quaternion rotation)
		{
			Transform trans = PoolManager.Pools [POOL_KEY].Spawn (transform, position, rotation);
			return trans;
		}

		public static void Despawn(Transform transform)
		{
			// Objects that are already inactive are skipped and not passed to the pool.
			if (transform.gameObject.activeSelf) {
				PoolManager.Pools [POOL_KEY].Despawn (transform);
			}
		}


		public static void Despawn (Transform transform, float time)
		{
			if (transform.gameObject.activeSelf) {
				// Same active check; the pool receives time as the despawn delay.
				PoolManager.Pools [POOL_KEY].Despawn (transform,time);
			}
		}
	}
}
