/*
 * Merges many single-material meshes under a root into combined meshes, grouped first by material
 * and then by a grid cell of their bounds centre. Batch files each renderer into a BatchItem per
 * material, which files it into a CombineItem per cell; a CombineItem starts a new list whenever
 * the running vertex total would reach 65535. Each list is then merged with CombineMeshes. In play
 * mode new objects under the storage root hold the results and the source renderers and filters
 * are destroyed; in edit mode only the meshes are returned.
 */
using System.Collections.Generic;

using UnityEngine;

using ObreDor;

[System.Serializable]
public class StaticBatchingItem
{
    public GameObject root;
    public Transform  storeRoot;

    public bool showGizmos;
    public Vector3 offset;

    public int minVertexCount = 180;

    /// <summary>
    /// Filled during one Batch call and replaced by an empty dictionary at its end, so each call
    /// starts fresh.
    /// </summary>
    Dictionary<Material, BatchItem> batchItems = new Dictionary<Material, BatchItem>();

    /// <summary>
    /// With withGrid off every mesh of a material shares one cell, key x0_y0.
    /// </summary>
    public bool withGrid = true;
    public int sizeX=200;
    public int sizeY=200;
    public int stepX=40;
    public int stepY=40;
    public int height=100;

    public void Batch(GameObject batchObjectsRoot, Transform storeRoot)
    {
        root = batchObjectsRoot;
        Batch(storeRoot);
    }

    public void Batch(Transform storeRoot)
    {
        this.storeRoot = storeRoot;
        Batch();
    }

    /// <summary>
    /// Needs root and storeRoot set first, as the overloads above do. Renderers with several
    /// materials, without a MeshFilter, on or below a StaticBatchingIgnore, or with no more than
    /// minVertexCount vertices are left as they are.
    /// </summary>
    public List<Mesh> Batch()
    {
        var meshRenderers = root.GetComponentsInChildren<MeshRenderer>(true);

        foreach (var meshRenderer in meshRenderers)
        {
            if (meshRenderer.sharedMaterials.Length == 1)
            {
                var mat = meshRenderer.sharedMaterial;

                var center = meshRenderer.bounds.center;
                // Cell coords are the bounds centre's x and z rounded to the nearest step
                // multiple: centre (59, 0, -21) with steps 40 gives (40, -40).
                var coords = withGrid ? new Vector2(Mathf.RoundToInt(center.x / stepX) * stepX, Mathf.RoundToInt(center.z / stepY) * stepY) : Vector2.zero;

                var meshFilter = meshRenderer.GetComponent<MeshFilter>();
                if (meshFilter != null)
                {
                    //ignore with "ignore" attribute
                    var ignoreAttr = FindInParents<StaticBatchingIgnore>( meshFilter.gameObject );
                    if(ignoreAttr != null)
                    {
                        continue;
                    }

                    if (meshFilter.sharedMesh.vertexCount > minVertexCount)
                    {
                        if (batchItems.ContainsKey(mat))
                        {
                            batchItems[mat].Add(coords, meshRenderer.transform, meshFilter.sharedMesh);
                        }
                        else
                        {
                            batchItems.Add(mat, new BatchItem(mat.name, storeRoot, coords, meshRenderer.transform, meshFilter.sharedMesh));
                        }

                        // Sources are removed only in play mode, where the batched objects replace
                        // them; edit mode keeps them.
                        if (Application.isPlaying)
                        {
                            Object.Destroy(meshRenderer);
                            Object.Destroy(meshFilter);
                        }
                    }
                }
            }
        }

        var list = new List<Mesh>();

        foreach (var pair in batchItems)
        {
            var mat = pair.Key;
            var item = pair.Value;
            list.AddRange( item.Batch(mat) );
        }

        // Batching empties each BatchItem, so the map is reset rather than reused.
        batchItems.Clear();
        batchItems = new Dictionary<Material, BatchItem>();

        return list;
    }



    /// <summary>
    /// Returns the first T on the object or any ancestor, nearest first, or null if there is none
    /// or go is null.
    /// </summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;

        var comp = go.GetComponent<T>();

        if (comp == null)
        {
            var t = go.transform.parent;
            while (t != null && comp == null)
            {
                comp = t.gameObject.GetComponent<T>();
                t = t.parent;
            }
        }
        return comp;
    }



    public class BatchItem
    {
        Transform baseRoot;

        public GameObject root;
        /// <summary>
        /// CombineItems keyed by grid cell name.
        /// </summary>
        public Dictionary<string, CombineItem> items = new Dictionary<string, CombineItem>();

        public class CombineItem
        {
            public int vertexCount;

            /// <summary>
            /// Lists of instances to merge; each list becomes one mesh.
            /// </summary>
            public List<List<CombineInstance>> items = new List<List<CombineInstance>>();

            public CombineItem(Transform root, Mesh mesh)
            {
                items = new List<List<CombineInstance>>();
                items.Add(new List<CombineInstance>());

                vertexCount = 0;
                Add(root, mesh);
            }

            public void Add(Transform root, Mesh mesh)
            {
                var item = new CombineInstance();
                item.mesh = mesh;
                // The world matrix is captured now, so later moves of the source do not change the
                // merged mesh.
                item.transform = root.localToWorldMatrix;

                var vertexCount = mesh.vertexCount + this.vertexCount;
                // Keeps each list under the 65535 vertices a 16-bit index can reach. Example:
                // running total 60000 plus a 6000-vertex mesh gives 66000, so the mesh starts a
                // new list and the total becomes 6000.
                if (vertexCount < 65535)
                {
                    items[items.Count - 1].Add(item);
                }
                else
                {
                    items.Add(new List<CombineInstance>()
                    {
                        item
                    });
                    vertexCount = mesh.vertexCount;
                }

                this.vertexCount = vertexCount;
            }

            /// <summary>
            /// In play mode each list gets a child object under root with the material; in edit
            /// mode root is null and only the meshes are made. The lists are dropped afterwards, so
            /// the item cannot be batched or added to again.
            /// </summary>
            public List<Mesh> Batch(Transform root, Material key, string itemKey)
            {
                int index = 0;

                var batchedMeshes = new List<Mesh>();

                foreach (var item in items)
                {
                    MeshFilter mf = null;
                    if(Application.isPlaying)
                    {
                        var batchMeshGO = new GameObject("BatchingItem_" + itemKey + "_" + index);
                        batchMeshGO.transform.parent = root;
                        batchMeshGO.transform.localScale = Vector3.one;
                        mf = batchMeshGO.AddComponent<MeshFilter>();

                        var mr = batchMeshGO.AddComponent<MeshRenderer>();
                        mr.sharedMaterial = key;
                    }

                    var mesh = new Mesh();
                    mesh.CombineMeshes(item.ToArray());
                    mesh.RecalculateBounds();
                    // Normals are recalculated after merging, replacing those of the source
                    // meshes.
                    mesh.RecalculateNormals();

                    if(Application.isPlaying)
                    {
                        mf.sharedMesh = mesh;
                    }

                    batchedMeshes.Add( mesh );
                    index++;
                }

                items.Clear();
                items = null;

                return batchedMeshes;
            }
        }


        public BatchItem(string key, Transform baseRoot, Vector2 coords, Transform meshRoot, Mesh mesh)
        {
            this.baseRoot = baseRoot;

            // A holder object is created only in play mode; in edit mode root stays null.
            if (Application.isPlaying)
            {
                root = new GameObject("StaticBatchingBy_" + key);
                root.transform.parent = baseRoot;
                root.transform.localRotation = Quaternion.identity;
                root.transform.localPosition = Vector3.zero;
                root.transform.localScale = Vector3.one;
            }

            items = new Dictionary<string, CombineItem>();

            Add(coords, meshRoot, mesh);
        }

        public void Add(Vector2 coords, Transform meshRoot, Mesh mesh)
        {
            int sx = (int)coords.x;
            int sy = (int)coords.y;
            // E.g. coords (40, -40) give key x40_y-40.
            var key = "x" + sx + "_y" + sy;

            if (items.ContainsKey(key))
            {
                items[key].Add(meshRoot, mesh);
            }
            else
            {
                items.Add(key, new CombineItem(meshRoot, mesh));
            }
        }

        public List<Mesh> Batch(Material key)
        {
            // batch
            var batchedMeshes = new List<Mesh>();
            foreach (var item in items)
            {
                batchedMeshes.AddRange( item.Value.Batch( root ? root.transform : null, key, item.Key ) );
            }

            // The holder and its children are passed the storage root's layer through SetLayers.
            if(Application.isPlaying)
                root.SetLayers( baseRoot.gameObject.layer );

            items.Clear();
            items = null;

            return batchedMeshes;
        }
    }
}
