/*
 * Pre-instantiates a fixed number of inactive particle systems per configured prefab and hands
 * them out by pool index. Start fills every pool. Spawn reuses the first inactive instance, and
 * Despawn deactivates it again, so being inactive marks an instance as free. A static field points
 * at the live pool and is cleared on destroy.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class LBVfxSpawnPool : MonoBehaviour
{
    public static LBVfxSpawnPool instance;
    private List<ParticleSystem>[] pools;
    public LBVfxSpawnPool.Item[] items;

    private void Start()
    {
        instance = this;
        int totalCount = 0;
        foreach (LBVfxSpawnPool.Item current in this.items)
        {
            totalCount += current.maxCount;
        }
        this.pools = new List<ParticleSystem>[this.items.Length];
        for (int i = 0; i < this.pools.Length; i++)
        {
            this.pools[i] = new List<ParticleSystem>(this.items[i].maxCount);
        }
        this.FillPool();
    }

    protected virtual void OnDestroy()
    {
        LBVfxSpawnPool.instance = null;
    }

    private void FillPool()
    {
        for (int i = 0; i < this.pools.Length; i++)
        {
            LBVfxSpawnPool.Item item = this.items[i];
            for (int j = 0; j < item.maxCount; j++)
            {
                ParticleSystem particleSystem = UnityEngine.Object.Instantiate(item.prefab, Vector3.zero, Quaternion.identity) as ParticleSystem;
                // Parented under the pool, so instances are destroyed along with it.
                particleSystem.transform.parent = base.transform;
                particleSystem.gameObject.SetActive(false);
                this.pools[i].Add(particleSystem);
            }
        }
    }

    public ParticleSystem Spawn(int poolIndex, Vector3 position, Quaternion rotation)
    {
        foreach (ParticleSystem current in this.pools[poolIndex])
        {
            if (!current.gameObject.activeSelf)
            {
                current.transform.position = position;
                current.transform.rotation = rotation;
                current.gameObject.SetActive(true);
                // Stop then Play restarts the effect from the beginning, even if it was left
                // mid-playback.
                current.Stop();
                current.Play();
                return current;
            }
        }
        // Null means every instance in that pool is active, and callers must handle it.
        return null;
    }

    public void Despawn(ParticleSystem item)
    {
        // Re-parents in case the caller moved the instance elsewhere.
        item.transform.parent = base.transform;
        item.gameObject.SetActive(false);
    }

    [Serializable]
    public class Item
    {
        public ParticleSystem prefab;
        public int maxCount;
    }
}
