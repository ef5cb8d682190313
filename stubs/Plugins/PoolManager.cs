// Stand-in for the object pool library: PoolManager.Pools, SpawnPool spawn/despawn with reuse.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static partial class PoolManager
    {
        /// <summary>Every live SpawnPool by poolName.</summary>
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();

        static PoolManager() { Host.OnReset += Pools.Clear; }
    }

    public partial class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();
        readonly Dictionary<string, Action<SpawnPool>> onCreated = new Dictionary<string, Action<SpawnPool>>();

        public SpawnPool this[string poolName]
        {
            get
            {
                if (!pools.TryGetValue(poolName, out var pool)) throw new KeyNotFoundException("No SpawnPool named '" + poolName + "'.");
                return pool;
            }
        }

        /// <summary>Runs d whenever a pool of that name registers; at once if it already exists.</summary>
        public void AddOnCreatedDelegate(string poolName, Action<SpawnPool> d)
        {
            onCreated.TryGetValue(poolName, out var all);
            onCreated[poolName] = all + d;
            if (pools.TryGetValue(poolName, out var pool)) d(pool);
        }

        internal void Add(SpawnPool pool)
        {
            pools[pool.poolName] = pool;
            if (onCreated.TryGetValue(pool.poolName, out var d)) d(pool);
        }

        internal void Remove(SpawnPool pool)
        {
            if (pools.TryGetValue(pool.poolName, out var p) && ReferenceEquals(p, pool)) pools.Remove(pool.poolName);
        }

        internal void Clear() { pools.Clear(); onCreated.Clear(); }
    }

    /// <summary>Keeps copies of prefabs under its own transform: Spawn activates a despawned copy of that prefab or makes a new one.</summary>
    public partial class SpawnPool : MonoBehaviour
    {
        /// <summary>Name in PoolManager.Pools; empty means the GameObject's name.</summary>
        public string poolName = "";

        readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>();
        readonly Dictionary<Transform, Transform> prefabOfSpawned = new Dictionary<Transform, Transform>();

        void Awake()
        {
            if (string.IsNullOrEmpty(poolName)) poolName = gameObject.name;
            PoolManager.Pools.Add(this);
        }

        void OnDestroy() => PoolManager.Pools.Remove(this);

        /// <summary>Spawns a copy of prefab at pos/rot under the pool and returns its component of type T. Sends OnSpawned(pool).</summary>
        public T Spawn<T>(T prefab, Vector3 pos, Quaternion rot) where T : Component
        {
            Transform key = prefab.transform, inst = null;
            if (despawned.TryGetValue(key, out var list))
            {
                list.RemoveAll(x => x == null);
                if (list.Count > 0) { inst = list[0]; list.RemoveAt(0); }
            }
            if (inst == null) inst = ((GameObject)Instantiate(prefab.gameObject)).transform;
            inst.SetParent(transform, false);
            inst.position = pos;
            inst.rotation = rot;
            prefabOfSpawned[inst] = key;
            inst.gameObject.SetActive(true);
            inst.gameObject.SendMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
            return inst.GetComponent<T>();
        }

        /// <summary>Takes a spawned copy back: sends OnDespawned(pool), moves it under the pool and deactivates it.</summary>
        public void Despawn(Transform instance)
        {
            if (instance == null || !prefabOfSpawned.TryGetValue(instance, out var key))
            {
                Debug.Log("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " is not spawned by this pool.");
                return;
            }
            prefabOfSpawned.Remove(instance);
            if (!despawned.TryGetValue(key, out var list)) despawned[key] = list = new List<Transform>();
            list.Add(instance);
            instance.gameObject.SendMessage("OnDespawned", this, SendMessageOptions.DontRequireReceiver);
            instance.SetParent(transform, true);
            instance.gameObject.SetActive(false);
        }

        /// <summary>Despawns after seconds (scaled time), if it is still spawned then.</summary>
        public void Despawn(Transform instance, float seconds) => StartCoroutine(DespawnLater(instance, seconds));

        IEnumerator DespawnLater(Transform instance, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            if (instance != null && prefabOfSpawned.ContainsKey(instance)) Despawn(instance);
        }
    }
}
