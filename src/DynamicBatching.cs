/*
 * Fills a DynamicBatchingItem with a 180-vertex limit and runs its split; BatchAndSave does
 * nothing.
 */
using UnityEngine;

public static class DynamicBatching
{
    public static void Batch(GameObject root, bool markAsStaticAfterBatch=false)
    {
        DynamicBatchingItem item = new DynamicBatchingItem();
        item.root = root;
        item.maxVertices = 180;
        item.Batch(markAsStaticAfterBatch);
    }

    public static void BatchAndSave(GameObject root)
    {
    }
}
