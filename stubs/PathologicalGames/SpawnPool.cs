// Replacement for the pool plug-in's SpawnPool, PrefabPool and SpawnPoolsDict (not the plug-in's
// code): named pools of reusable prefab instances. Instances are made and destroyed through
// InstanceHandler; a despawned instance is deactivated and handed out again by the next Spawn.
// Instances destroyed from outside (with their parent, or by a scene reset) are forgotten.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    /// <summary>All pools by name (PoolManager.Pools).</summary>
    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        /// <summary>Makes a pool under this name, replacing (and clearing) one that had it.</summary>
        public SpawnPool Create(string poolName)
        {
            SpawnPool old;
            if (pools.TryGetValue(poolName, out old)) old.Clear();
            SpawnPool pool = new SpawnPool();
            pools[poolName] = pool;
            return pool;
        }

        /// <summary>Destroys the pool's instances and forgets it; false if there was none.</summary>
        public bool Destroy(string poolName)
        {
            SpawnPool pool;
            if (!pools.TryGetValue(poolName, out pool)) return false;
            pool.Clear();
            pools.Remove(poolName);
            return true;
        }
    }

    /// <summary>The instances of one prefab, and its preload and cull settings.</summary>
    public class PrefabPool
    {
        public Transform prefab;
        public int preloadAmount = 1;
        public bool preloadTime;
        public int preloadFrames;
        public float preloadDelay;
        public bool cullDespawned;
        public int cullAbove;
        public int cullDelay;
        public int cullMaxPerPass = 1;

        internal readonly List<Transform> spawned = new List<Transform>();
        internal readonly List<Transform> despawned = new List<Transform>();
        bool cullPending;

        public PrefabPool(Transform prefab)
        {
            this.prefab = prefab;
        }

        internal Transform Spawn(Vector3 pos, Quaternion rot)
        {
            despawned.RemoveAll(t => t == null);
            Transform inst;
            if (despawned.Count > 0)
            {
                inst = despawned[despawned.Count - 1];
                despawned.RemoveAt(despawned.Count - 1);
                inst.position = pos;
                inst.rotation = rot;
            }
            else inst = InstanceHandler.InstantiatePrefab(prefab.gameObject, pos, rot).transform;
            spawned.Add(inst);
            inst.gameObject.SetActive(true);
            return inst;
        }

        internal void Despawn(Transform inst)
        {
            spawned.Remove(inst);
            if (inst == null) return; // destroyed from outside
            despawned.Add(inst);
            inst.gameObject.SetActive(false);
            if (cullDespawned && !cullPending && despawned.Count > cullAbove)
            {
                cullPending = true;
                EngineLoop.Schedule(cullDelay, Cull);
            }
        }

        /// <summary>Makes preloadAmount inactive instances up front (at once, not spread over frames).</summary>
        internal void Preload()
        {
            while (spawned.Count + despawned.Count < preloadAmount)
            {
                Transform inst = InstanceHandler.InstantiatePrefab(prefab.gameObject, prefab.position, prefab.rotation).transform;
                inst.gameObject.SetActive(false);
                despawned.Add(inst);
            }
        }

        /// <summary>Destroys up to cullMaxPerPass despawned instances above cullAbove, then again
        /// after cullDelay while there are still too many.</summary>
        void Cull()
        {
            cullPending = false;
            despawned.RemoveAll(t => t == null);
            for (int n = 0; n < cullMaxPerPass && despawned.Count > cullAbove; n++)
            {
                Transform inst = despawned[0];
                despawned.RemoveAt(0);
                InstanceHandler.DestroyInstance(inst.gameObject);
            }
            if (cullDespawned && despawned.Count > cullAbove)
            {
                cullPending = true;
                EngineLoop.Schedule(cullDelay, Cull);
            }
        }

        internal void DestroyAll()
        {
            foreach (Transform t in spawned) if (t != null) InstanceHandler.DestroyInstance(t.gameObject);
            foreach (Transform t in despawned) if (t != null) InstanceHandler.DestroyInstance(t.gameObject);
            spawned.Clear();
            despawned.Clear();
        }
    }

    public class SpawnPool
    {
        /// <summary>Kept for the caller; there are no scene loads for it to survive.</summary>
        public bool dontDestroyOnLoad;
        /// <summary>The prefab pools by prefab name.</summary>
        public readonly Dictionary<string, PrefabPool> prefabPools = new Dictionary<string, PrefabPool>();
        /// <summary>The settings the caller chose for each prefab (the caller adds to it).</summary>
        public List<PrefabPool> _perPrefabPoolOptions = new List<PrefabPool>();

        internal SpawnPool() { }

        /// <summary>Adds the prefab pool under its prefab's name and preloads it.</summary>
        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            prefabPools[prefabPool.prefab.name] = prefabPool;
            prefabPool.Preload();
        }

        /// <summary>A pooled instance of prefab (a prefab pool is made for a new prefab).</summary>
        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            PrefabPool pool;
            if (!prefabPools.TryGetValue(prefab.name, out pool))
            {
                pool = new PrefabPool(prefab);
                CreatePrefabPool(pool);
            }
            return pool.Spawn(pos, rot);
        }

        public Transform Spawn(Transform prefab)
        {
            return Spawn(prefab, prefab.position, prefab.rotation);
        }

        public Transform Spawn(Transform prefab, Transform parent)
        {
            Transform inst = Spawn(prefab);
            inst.SetParent(parent);
            return inst;
        }

        /// <summary>An instance of the prefab pooled under this name; null if there is no such pool.</summary>
        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
        {
            PrefabPool pool;
            return prefabPools.TryGetValue(prefabName, out pool) ? pool.Spawn(pos, rot) : null;
        }

        public Transform Spawn(string prefabName)
        {
            PrefabPool pool;
            return prefabPools.TryGetValue(prefabName, out pool) ? pool.Spawn(pool.prefab.position, pool.prefab.rotation) : null;
        }

        public AudioSource Spawn(AudioSource prefab)
        {
            return Spawn(prefab.transform).GetComponent<AudioSource>();
        }

        public bool IsSpawned(Transform instance)
        {
            foreach (PrefabPool pool in prefabPools.Values)
                if (pool.spawned.Contains(instance)) return true;
            return false;
        }

        /// <summary>Deactivates the instance and keeps it for the next Spawn.</summary>
        public void Despawn(Transform instance)
        {
            foreach (PrefabPool pool in prefabPools.Values)
                if (pool.spawned.Contains(instance))
                {
                    pool.Despawn(instance);
                    return;
                }
        }

        public void DespawnAll()
        {
            foreach (PrefabPool pool in prefabPools.Values)
                foreach (Transform inst in pool.spawned.ToArray()) pool.Despawn(inst);
        }

        /// <summary>Destroys every instance and forgets the prefab pools.</summary>
        public void Clear()
        {
            foreach (PrefabPool pool in prefabPools.Values) pool.DestroyAll();
            prefabPools.Clear();
            _perPrefabPoolOptions.Clear();
        }
    }
}
