/*
 * Batches every mesh under a root with no vertex minimum and no grid, storing results under the
 * given transform or the root; BatchAndSave does nothing.
 */
using UnityEngine;

public static class StaticBatching
{
    public static void Batch(GameObject objectsRoot)
    {
        Batch(objectsRoot, objectsRoot.transform);
    }

    public static void Batch(GameObject objectsRoot, Transform storageObjectsRoot)
    {
        StaticBatchingItem item = new StaticBatchingItem();
        item.minVertexCount = 0;
        item.withGrid = false;
        item.Batch(objectsRoot, storageObjectsRoot);
    }

    public static void BatchAndSave(GameObject root)
    {
    }
}
