// Stand-in for PoolManager (PathologicalGames): named spawn pools that reuse despawned instances.
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
    public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();

    static PoolManager() { Host.Resetting += () => Pools.Clear(); }
}

public class SpawnPool : MonoBehaviour
{
    public string poolName = "";
    // Prefabs this pool knows from the start (set in the pool's JSON); more are added on first Spawn.
    public List<Transform> prefabsList = new List<Transform>();

    [System.NonSerialized] public readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();
    readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
    readonly List<Transform> spawned = new List<Transform>();
    readonly List<Transform> despawned = new List<Transform>();

    void Awake()
    {
        if (string.IsNullOrEmpty(poolName)) poolName = gameObject.name.Replace("Pool", "");
        PoolManager.Pools[poolName] = this;
        if (prefabsList != null)
            foreach (Transform p in prefabsList) if (p != null) prefabs[p.name] = p;
    }

    void OnDestroy()
    {
        SpawnPool registered;
        if (PoolManager.Pools.TryGetValue(poolName, out registered) && registered == this) PoolManager.Pools.Remove(poolName);
    }

    public Transform Spawn(Transform prefab)
    {
        return Spawn(prefab, Vector3.zero, Quaternion.identity);
    }

    public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
    {
        if (!prefabs.ContainsKey(prefab.name)) prefabs[prefab.name] = prefab;
        despawned.RemoveAll(t => t == null);
        Transform inst = despawned.Find(t => prefabOf[t] == prefab);
        if (inst != null) despawned.Remove(inst);
        else
        {
            inst = (Transform)Object.Instantiate(prefab);
            prefabOf[inst] = prefab;
        }
        inst.parent = transform;
        inst.position = pos;
        inst.rotation = rot;
        spawned.Add(inst);
        inst.gameObject.SetActive(true);
        return inst;
    }

    public void Despawn(Transform instance)
    {
        if (!spawned.Remove(instance)) { Debug.LogWarning("SpawnPool " + poolName + ": " + instance.name + " is not spawned here"); return; }
        instance.gameObject.SetActive(false);
        despawned.Add(instance);
    }

    public bool IsSpawned(Transform instance)
    {
        return instance != null && spawned.Contains(instance);
    }
}
