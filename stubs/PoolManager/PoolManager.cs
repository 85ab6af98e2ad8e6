// Stand-in for PoolManager: named pools that reuse despawned clones of prefabs.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames {
	public static class PoolManager {
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();

		static PoolManager() {
			Engine.Resetting += () => Pools.Clear();
		}
	}

	public class SpawnPoolsDict {
		readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

		public SpawnPool this[string poolName] { get { return pools[poolName]; } }

		// Returns the pool with this name, making it first if there is none.
		public SpawnPool Create(string poolName) {
			SpawnPool pool;
			if (!pools.TryGetValue(poolName, out pool)) pools[poolName] = pool = new SpawnPool(poolName);
			return pool;
		}

		internal void Clear() { pools.Clear(); }
	}

	public class SpawnPool {
		public readonly string poolName;
		readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
		readonly List<Transform> despawned = new List<Transform>();

		public SpawnPool(string poolName) { this.poolName = poolName; }

		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot) {
			despawned.RemoveAll(t => t == null);
			foreach (Transform t in new List<Transform>(prefabOf.Keys)) if (t == null) prefabOf.Remove(t);
			Transform inst = despawned.Find(t => prefabOf[t] == prefab);
			if (inst != null) {
				despawned.Remove(inst);
			} else {
				inst = (Transform)Object.Instantiate(prefab, pos, rot);
				prefabOf[inst] = prefab;
			}
			inst.position = pos;
			inst.rotation = rot;
			inst.gameObject.SetActive(true);
			inst.gameObject.SendMessage("OnSpawned");
			return inst;
		}

		public void Despawn(Transform instance) {
			// No OnDespawned message is sent here, unlike PoolManager, which notifies the instance
			// when it is despawned.
			instance.gameObject.SetActive(false);
			if (prefabOf.ContainsKey(instance) && !despawned.Contains(instance)) despawned.Add(instance);
		}
	}
}
