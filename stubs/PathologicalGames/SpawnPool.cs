// Stand-in for the pool plug-in's SpawnPool: named prefabs, spawn reuses a despawned copy or makes one.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "Pool";

		readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform> ();
		readonly Dictionary<Transform, List<Transform>> copies = new Dictionary<Transform, List<Transform>> ();
		readonly Dictionary<Transform, int> spawnCounts = new Dictionary<Transform, int> ();

		// Host call: a new pool object in the current scene, registered under poolName at once.
		public static SpawnPool Create (string poolName)
		{
			GameObject go = new GameObject (poolName);
			SpawnPool pool = go.AddComponent<SpawnPool> ();
			PoolManager.Pools.Remove (pool);
			pool.poolName = poolName;
			PoolManager.Pools.Add (pool);
			return pool;
		}

		// Host call: a prefab (marked with Engine.MarkAsset) that Spawn finds by its name.
		public void AddPrefab (Transform prefab)
		{
			prefabs [prefab.name] = prefab;
		}

		void Awake ()
		{
			PoolManager.Pools.Add (this);
		}

		void OnDestroy ()
		{
			PoolManager.Pools.Remove (this);
		}

		public Transform Spawn (string prefabName, Vector3 pos, Quaternion rot)
		{
			Transform prefab;
			if (!prefabs.TryGetValue (prefabName, out prefab)) {
				Debug.Log ("SpawnPool " + poolName + ": no prefab named " + prefabName);
				return null;
			}
			return Spawn (prefab, pos, rot);
		}

		public Transform Spawn (Transform prefab, Vector3 pos, Quaternion rot)
		{
			List<Transform> list;
			if (!copies.TryGetValue (prefab, out list)) {
				list = new List<Transform> ();
				copies [prefab] = list;
			}
			list.RemoveAll (t => t == null);
			Transform inst = list.Find (t => !t.gameObject.activeSelf);
			if (inst != null) {
				inst.position = pos;
				inst.rotation = rot;
				inst.gameObject.SetActive (true);
			} else {
				inst = ((GameObject)Instantiate (prefab.gameObject, pos, rot)).transform;
				inst.name = prefab.name;
				list.Add (inst);
			}
			int count;
			spawnCounts.TryGetValue (inst, out count);
			spawnCounts [inst] = count + 1;
			return inst;
		}

		public void Despawn (Transform inst)
		{
			if (inst != null)
				inst.gameObject.SetActive (false);
		}

		public void Despawn (Transform inst, float seconds)
		{
			if (inst == null)
				return;
			int count;
			spawnCounts.TryGetValue (inst, out count);
			StartCoroutine (DespawnLater (inst, seconds, count));
		}

		IEnumerator DespawnLater (Transform inst, float seconds, int count)
		{
			yield return new WaitForSeconds (seconds);
			int now;
			spawnCounts.TryGetValue (inst, out now);
			// Skipped when the copy was despawned and spawned again meanwhile.
			if (now == count)
				Despawn (inst);
		}
	}
}
