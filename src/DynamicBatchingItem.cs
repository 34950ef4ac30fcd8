/*
 * Breaks large or scaled single-material meshes under a root into child objects of at most
 * maxVertices vertices each. Batch walks every MeshFilter, picks meshes over the limit or with a
 * non-unit local scale, hands them to Split and then removes the original filter and renderer.
 * Split copies triangles in order into chunks, remaps their indices into each chunk, copies every
 * vertex stream the source has, and bakes the object's old scale into the chunk positions.
 */
using System.Collections.Generic;

using UnityEngine;

[System.Serializable]
public class DynamicBatchingItem
{
    /// <summary>
    /// Object whose whole hierarchy, inactive children included, is scanned; Batch returns null
    /// when it is unset.
    /// </summary>
    public GameObject root;
    public int maxVertices = 180;

    /// <summary>
    /// Bit flags recording which vertex streams the source mesh has, so Split allocates and copies
    /// only those.
    /// </summary>
    enum AttributeMask
    {
        Positions = 1,
        Colors    = 2,
        UVs       = 4,
        UV2s      = 8,
        Normals   = 16,
        Tangents  = 32,
        BoneWeights = 64,
        Bindposes   = 128
    }

    /// <summary>
    /// Returns the new child objects from every split mesh. Meshes with several materials are
    /// skipped even when oversized, since Split gives each chunk one material. Example: a
    /// 500-vertex mesh at unit scale is split into chunks; a 100-vertex mesh at scale (2,2,2) is
    /// split too, into one chunk whose vertices carry the scale.
    /// </summary>
    public List<GameObject> Batch(bool markAsStaticAfterBatch = false)
    {
        if(root == null)
            return null;

        var meshFilters = root.GetComponentsInChildren<MeshFilter>(true);
        var list = new List<GameObject>();
        foreach(var meshFilter in meshFilters)
        {
            var mesh = meshFilter.sharedMesh;
            if(mesh == null)
                continue;

            var renderer = meshFilter.GetComponent<MeshRenderer>();
            if(mesh.vertexCount > maxVertices || meshFilter.transform.localScale!=Vector3.one)
            {
                if(renderer.sharedMaterials.Length == 1)
                {
                    list.AddRange( Split( meshFilter.gameObject, mesh, renderer.sharedMaterial, markAsStaticAfterBatch ) );
                    // The original components are destroyed only after Split has read the mesh and
                    // material, leaving the object with its chunk children instead.
                    GameObject.DestroyImmediate( meshFilter );
                    GameObject.DestroyImmediate( renderer );
                }
            }
        }
        return list;
    }

    List<GameObject> Split(GameObject root, Mesh mesh, Material material, bool markAsStaticAfterBatch)
    {
        // A stream counts as present when its array is non-empty.
        AttributeMask attribsInMask = 0;
        if (mesh.vertices.Length > 0)
            attribsInMask |= AttributeMask.Positions;

        if (mesh.colors32.Length > 0)
            attribsInMask |= AttributeMask.Colors;

        if (mesh.uv.Length > 0)
            attribsInMask |= AttributeMask.UVs;

        if (mesh.uv2.Length > 0)
            attribsInMask |= AttributeMask.UV2s;

        if (mesh.normals.Length > 0)
            attribsInMask |= AttributeMask.Normals;

        if (mesh.tangents.Length > 0)
            attribsInMask |= AttributeMask.Tangents;

        if (mesh.boneWeights.Length > 0)
            attribsInMask |= AttributeMask.BoneWeights;

        if (mesh.bindposes.Length > 0)
            attribsInMask |= AttributeMask.Bindposes;

        bool finished = false;
        int currentTriangle = 0;

        // Scale is baked into chunk positions below and the object reset to unit scale, so the
        // chunks keep the same world size without being scaled twice.
        var scale=root.transform.localScale;
        root.transform.localScale=Vector3.one;

        var list = new List<GameObject>();

        int index=0;
        // Each pass of the outer loop builds one chunk child; it ends when the last triangle is
        // consumed.
        while (!finished)
        {
            var child = new GameObject("DynamicBatching" + index);
            child.transform.parent = root.transform;
            child.transform.localPosition = Vector3.zero;
            child.transform.localRotation = Quaternion.identity;
            child.transform.localScale = Vector3.one;

            // make static
            if (markAsStaticAfterBatch)
                child.isStatic = true;

            MeshFilter childMF = child.AddComponent<MeshFilter>();
            MeshRenderer childMR = child.AddComponent<MeshRenderer>();
            Mesh childMesh = new Mesh();

            // Maps a source vertex index to its index in this chunk, so a vertex shared by several
            // triangles in the chunk is copied once.
            Dictionary<int, int> newIndexMap = new Dictionary<int, int>();
            List<int> newIndices = new List<int>();
            int vertexCount = 0;
            while (!finished)
            {
                // Checked before a triangle is added, which can add up to three new vertices: with
                // maxVertices 180 the chunk closes once it holds more than 177, so it never
                // exceeds 180.
                if (vertexCount > maxVertices - 3)
                {
                    break;
                }
                for (int i = 0; i < 3; ++i)
                {
                    int oldIndex = mesh.triangles[currentTriangle+i];
                    int newIndex;
                    if (!newIndexMap.TryGetValue(oldIndex, out newIndex))
                    {
                        newIndex = vertexCount++;
                        newIndexMap.Add(oldIndex, newIndex);
                    }
                    newIndices.Add(newIndex);
                }
                currentTriangle += 3;
                // Only exact equality ends the loop, so the triangle array length is expected to
                // be a multiple of three.
                if (currentTriangle == mesh.triangles.Length)
                {
                    finished = true;
                }
            }

            // Arrays are sized to this chunk's vertex count and stay null for streams the source
            // lacks.
            Vector3[] newVertices = (attribsInMask & AttributeMask.Positions) != 0 ? new Vector3[vertexCount] : null;
            Color32[] newColors = (attribsInMask & AttributeMask.Colors) != 0 ? new Color32[vertexCount] : null;
            Vector2[] newUVs = (attribsInMask & AttributeMask.UVs) != 0 ? new Vector2[vertexCount] : null;
            Vector2[] newUV2s = (attribsInMask & AttributeMask.UV2s) != 0 ? new Vector2[vertexCount] : null;
            Vector3[] newNormals = (attribsInMask & AttributeMask.Normals) != 0 ? new Vector3[vertexCount] : null;
            Vector4[] newTangents = (attribsInMask & AttributeMask.Tangents) != 0 ? new Vector4[vertexCount] : null;
            BoneWeight[] newBoneWeights = (attribsInMask & AttributeMask.BoneWeights) != 0 ? new BoneWeight[vertexCount] : null;
            Matrix4x4[] newBindposes = (attribsInMask & AttributeMask.Bindposes) != 0 ? new Matrix4x4[vertexCount] : null;

            foreach (var kv in newIndexMap)
            {
                if ((attribsInMask & AttributeMask.Positions) != 0)
                {
                    var vertex=mesh.vertices[kv.Key];
                    // Positions are multiplied component-wise by the saved scale, e.g. (1,2,3) at
                    // scale (2,2,1) becomes (2,4,3).
                    newVertices[kv.Value] = new Vector3(vertex.x*scale.x, vertex.y*scale.y, vertex.z*scale.z);
                }
                if ((attribsInMask & AttributeMask.Colors) != 0)
                {
                    newColors[kv.Value] = mesh.colors32[kv.Key];
                }
                if ((attribsInMask & AttributeMask.UVs) != 0)
                {
                    newUVs[kv.Value] = mesh.uv[kv.Key];
                }
                if ((attribsInMask & AttributeMask.UV2s) != 0)
                {
                    newUV2s[kv.Value] = mesh.uv2[kv.Key];
                }
                if ((attribsInMask & AttributeMask.Normals) != 0)
                {
                    newNormals[kv.Value] = mesh.normals[kv.Key];
                }
                if ((attribsInMask & AttributeMask.Tangents) != 0)
                {
                    newTangents[kv.Value] = mesh.tangents[kv.Key];
                }
                if ((attribsInMask & AttributeMask.BoneWeights) != 0)
                {
                    newBoneWeights[kv.Value] = mesh.boneWeights[kv.Key];
                }
                if ((attribsInMask & AttributeMask.Bindposes) != 0)
                {
                    newBindposes[kv.Value] = mesh.bindposes[kv.Key];
                }

            }

            if ((attribsInMask & AttributeMask.Positions) != 0)
                childMesh.vertices = newVertices;
            
            if ((attribsInMask & AttributeMask.Colors) != 0)
                childMesh.colors32 = newColors;
            
            if ((attribsInMask & AttributeMask.UVs) != 0)
                childMesh.uv = newUVs;
            
            if ((attribsInMask & AttributeMask.UV2s) != 0)
                childMesh.uv2 = newUV2s;
            
            if ((attribsInMask & AttributeMask.Normals) != 0)
                childMesh.normals = newNormals;
            
            if ((attribsInMask & AttributeMask.Tangents) != 0)
                childMesh.tangents = newTangents;
            
            if ((attribsInMask & AttributeMask.BoneWeights) != 0)
                childMesh.boneWeights = newBoneWeights;

            if ((attribsInMask & AttributeMask.Bindposes) != 0)
                childMesh.bindposes = newBindposes;

            // Triangles are set after the vertex streams, since their indices must refer to
            // vertices the mesh already has.
            childMesh.triangles = newIndices.ToArray();
            childMesh.RecalculateBounds();
            // UploadMeshData(true) sends the data to the GPU and frees the CPU copy, so the chunk
            // mesh is no longer readable from script.
            childMesh.UploadMeshData(true);
            childMF.sharedMesh = childMesh;
            childMR.sharedMaterial = material;

            list.Add(child);

            index++;
        }

        return list;
    }
}
