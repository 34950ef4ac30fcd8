/*
 * Checks the two mesh batchers. StaticBatching and StaticBatchingItem merge child meshes into
 * combined meshes grouped by material, under the 65535-vertex limit, and skip ignored, tiny or
 * multi-material pieces. DynamicBatchingItem cuts big or scaled meshes into pieces of at most
 * maxVertices. Host.Step runs one frame so that the replaced original renderers are gone before
 * they are counted.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BatchingTests : TestBase
{
    /// <summary>
    /// Builds a mesh of separate triangles with three vertices each, vertex i at (i % 3, i / 3, 0);
    /// with 2 triangles that gives 6 vertices with y from 0 to 1.
    /// </summary>
    static GameObject Piece(Transform parent, Material mat, int triangles, Vector3 position)
    {
        var go = new GameObject("Piece");
        go.transform.parent = parent;
        go.transform.localPosition = position;
        var v = new Vector3[triangles * 3];
        var t = new int[triangles * 3];
        for (int i = 0; i < v.Length; i++) { v[i] = new Vector3(i % 3, i / 3, 0); t[i] = i; }
        var mesh = new Mesh { vertices = v, triangles = t };
        go.AddComponent<MeshFilter>().sharedMesh = mesh;
        go.AddComponent<MeshRenderer>().sharedMaterial = mat;
        return go;
    }

    static MeshFilter[] Batched(GameObject root)
    {
        // Batched meshes are told apart from the source pieces only by the "BatchingItem_" name
        // prefix.
        return root.GetComponentsInChildren<MeshFilter>().Where(f => f.name.StartsWith("BatchingItem_")).ToArray();
    }

    [Fact]
    public void StaticBatchingCombinesLevelMeshesPerMaterial()
    {
        var road = new Material { name = "Road" };
        var grass = new Material { name = "Grass" };
        var level = new GameObject("Level");
        level.layer = 8;
        Piece(level.transform, road, 2, new Vector3(0, 0, 0));
        Piece(level.transform, road, 3, new Vector3(0, 0, 10));
        Piece(level.transform, grass, 1, new Vector3(5, 0, 0));
        var ignored = Piece(level.transform, road, 1, Vector3.zero);
        ignored.AddComponent<StaticBatchingIgnore>();

        StaticBatching.Batch(level);
        Host.Step(0.02f);

        var byRoad = level.transform.Find("StaticBatchingBy_Road");
        var roadMesh = byRoad.GetComponentInChildren<MeshFilter>();
        // The two road pieces give 2*3 + 3*3 = 15 vertices; the ignored road piece adds none.
        Assert.Equal(15, roadMesh.sharedMesh.vertexCount);
        // A maximum z of 10 shows that the second piece's local position was baked into the
        // combined vertices.
        Assert.Equal(10, roadMesh.sharedMesh.vertices.Max(p => p.z));
        Assert.Same(road, roadMesh.GetComponent<MeshRenderer>().sharedMaterial);
        Assert.Equal(8, roadMesh.gameObject.layer);
        Assert.Equal(3, level.transform.Find("StaticBatchingBy_Grass").GetComponentInChildren<MeshFilter>().sharedMesh.vertexCount);
        // Three renderers remain: the road batch, the grass batch and the ignored piece.
        Assert.Equal(3, level.GetComponentsInChildren<MeshRenderer>().Length);
        Assert.NotNull(ignored.GetComponent<MeshRenderer>());
    }

    [Fact]
    public void StaticBatchStaysUnder65535VerticesAndSkipsSmallOrMultiMaterialMeshes()
    {
        var mat = new Material { name = "M" };
        var root = new GameObject();
        for (int i = 0; i < 3; i++)
            Piece(root.transform, mat, 10000, Vector3.zero);
        Piece(root.transform, mat, 10, Vector3.zero);
        var multi = Piece(root.transform, mat, 100, Vector3.zero);
        multi.GetComponent<MeshRenderer>().sharedMaterials = new[] { mat, mat };

        var item = new StaticBatchingItem { root = root, storeRoot = root.transform, withGrid = false };
        var meshes = item.Batch();
        // Each 10000-triangle piece has 30000 vertices. Two of them fill one mesh with 60000,
        // since a third would pass 65535, so the last goes into a second mesh; the 30-vertex piece
        // and the two-material piece are left out.
        Assert.Equal(new[] { 60000, 30000 }, meshes.Select(m => m.vertexCount));
        Host.Step(0.02f);
        // Four renderers remain: the two batches, plus the small piece and the multi-material
        // piece, which were not merged.
        Assert.Equal(4, root.GetComponentsInChildren<MeshRenderer>().Length);

        // The same item batches another root too.
        var more = new GameObject();
        Piece(more.transform, mat, 100, Vector3.zero);
        item.Batch(more, more.transform);
        // The 100-triangle piece gives 300 vertices, in one mesh under the second root.
        Assert.Equal(300, Batched(more).Single().sharedMesh.vertexCount);
    }

    [Fact]
    public void DynamicBatchingSplitsBigOrScaledMeshesIntoSmallPieces()
    {
        var mat = new Material();
        var root = new GameObject();
        var big = Piece(root.transform, mat, 100, Vector3.zero);
        var scaled = Piece(root.transform, mat, 2, Vector3.zero);
        scaled.transform.localScale = new Vector3(2, 2, 2);
        var small = Piece(root.transform, mat, 2, Vector3.zero);

        var pieces = new DynamicBatchingItem { root = root, maxVertices = 180 }.Batch(true);
        Assert.Equal(3, pieces.Count);
        var bigMeshes = big.GetComponentsInChildren<MeshFilter>().Select(f => f.sharedMesh).ToArray();
        // The 300 vertices of the big piece split into 180 and 120, within maxVertices, and the
        // 300 triangle indices all survive the split.
        Assert.Equal(new[] { 180, 120 }, bigMeshes.Select(m => m.vertexCount));
        Assert.Equal(300, bigMeshes.Sum(m => m.triangles.Length));
        Assert.True(pieces[0].isStatic);
        Assert.Null(big.GetComponent<MeshRenderer>());
        Assert.Equal(Vector3.one, scaled.transform.localScale);
        // The scale of 2 is baked into the vertices: the piece's highest y of 1 becomes 2, and its
        // localScale goes back to one.
        Assert.Equal(2, scaled.GetComponentInChildren<MeshFilter>().sharedMesh.vertices.Max(p => p.y));
        Assert.NotNull(small.GetComponent<MeshRenderer>());
        // A DynamicBatchingItem with no root gives null.
        Assert.Null(new DynamicBatchingItem().Batch());
    }
}
