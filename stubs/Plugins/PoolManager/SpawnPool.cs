// Stands in for PathologicalGames' SpawnPool: a scene object named in PoolManager.Pools by poolName. Spawn(name)
// reuses a despawned instance of that prefab or instantiates Resources "<prefabPath><name>", places it under the
// pool and activates it (OnEnable runs); Despawn deactivates it and returns it to the pool.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        public string poolName;
        public string prefabPath = "";

        private readonly List<Transform> spawned = new List<Transform>();
        private readonly List<Transform> despawned = new List<Transform>();

        void Awake()
        {
            PoolManager.Pools[poolName] = this;
        }

        void OnDestroy()
        {
            if (PoolManager.Pools.TryGetValue(poolName, out SpawnPool pool) && pool == this)
            {
                PoolManager.Pools.Remove(poolName);
            }
        }

        public Transform Spawn(string prefabName)
        {
            despawned.RemoveAll(t => t == null);
            Transform inst = despawned.Find(t => t.name == prefabName);
            if (inst != null)
            {
                despawned.Remove(inst);
            }
            else
            {
                GameObject prefab = Resources.Load<GameObject>(prefabPath + prefabName);
                inst = Object.Instantiate(prefab, transform).transform;
                inst.name = prefabName;
            }
            inst.parent = transform;
            spawned.Add(inst);
            inst.gameObject.SetActive(true);
            return inst;
        }

        public bool IsSpawned(Transform inst)
        {
            return spawned.Contains(inst);
        }

        public void Despawn(Transform inst)
        {
            spawned.Remove(inst);
            despawned.Add(inst);
            inst.gameObject.SetActive(false);
            inst.parent = transform;
        }

        public void DespawnAll()
        {
            foreach (Transform inst in spawned.ToArray())
            {
                Despawn(inst);
            }
        }
    }
}
