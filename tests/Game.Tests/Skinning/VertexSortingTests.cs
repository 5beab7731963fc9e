/*
 * Tests the skinning helpers against a fixed set of points. The first group covers the
 * nearest-vertex mapping from the three Source points onto the four Target points, run both
 * through the threaded sorter and one vertex at a time. The rest cover bone-weight clustering with
 * bounds, free-form lattice corners, material-set names and weight colours. Each test calls
 * Host.Reset() first.
 */
using System.Linq;
using System.Threading;
using DRARILOR.Skinn;
using DRARILOR.Skinn.Threading;
using UnityEngine;
using Xunit;

public class VertexSortingTests
{
    /// <summary>
    /// All points lie on the x axis. Source 0, 1 and 5 are nearest to Target 0.1 (index 0), 0.9
    /// (index 1) and 5.5 (index 3, distance 0.5 beats 1 for the point at 4).
    /// </summary>
    static readonly Vector3[] Source = { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(5, 0, 0) };
    static readonly Vector3[] Target = { new Vector3(0.1f, 0, 0), new Vector3(0.9f, 0, 0), new Vector3(4, 0, 0), new Vector3(5.5f, 0, 0) };

    /// <summary>
    /// The sorter finishes off the calling thread, so this spins up to 5 s on IsFinished and fails
    /// the test before GetMapping is read if it never finishes.
    /// </summary>
    static Mapping[] Threaded(BoneWeight[] weights, bool[] excluded, float range)
    {
        var sorting = new VertexSortingThreaded(Source, Target, weights, excluded, range, 0f);
        Assert.True(SpinWait.SpinUntil(sorting.IsFinished, 5000));
        return sorting.GetMapping();
    }

    static Material Named(string name) => new Material(Shader.Find("Standard")) { name = name };

    [Fact] // J141
    public void NearestVerticesClustersLatticeAndMaterialNames()
    {
        Host.Reset();
        var weights = new BoneWeight[Target.Length];
        // One false flag excludes no bone, and a range of 100 lets every source point reach its
        // nearest target, giving 0, 1, 3.
        var threaded = Mapping.MapToIndex(Threaded(weights, new bool[1], 100f));
        // Maps each Source point alone with the same inputs, so that the single-vertex path can be
        // compared with the threaded one.
        var single = Source.Select(v => VertexSorting.GetClosestIndex(Target, v, weights, new bool[1], 100f, Vector2.zero).m_index);
        Assert.Equal(new[] { 0, 1, 3 }, threaded);
        Assert.Equal(threaded, single);

        var clusters = new WeightClusters.BoneWeightClusters();
        var bws = new[]
        {
            new BoneWeight { boneIndex0 = 0, weight0 = 1f },
            new BoneWeight { boneIndex0 = 0, weight0 = 0.6f, boneIndex1 = 1, weight1 = 0.4f },
            new BoneWeight { boneIndex0 = 1, weight0 = 1f },
        };
        // Clusters are keyed by bone and list vertex indices, so vertex 1, weighted on both bones,
        // appears in cluster 0 and cluster 1.
        WeightClusters.Set(ref clusters, bws, new Transform[2]);
        Assert.Equal(new[] { 0, 1 }, clusters.boneClusters[0].weights.Select(w => w.index));
        Assert.Equal(new[] { 1, 2 }, clusters.boneClusters[1].weights.Select(w => w.index));
        // Bone 0's cluster holds vertices 0 and 1 at x 0 and x 1, so its bounds are centre 0.5 and
        // size 1.
        WeightClusters.SetBounds(ref clusters, Source);
        Assert.Equal(new Bounds(new Vector3(0.5f, 0, 0), new Vector3(1, 0, 0)), clusters.boneClusters[0].bound);
        Assert.Equal(new Bounds(new Vector3(5, 0, 0), Vector3.zero), clusters.boneClusters[1].bound);

        var box = new Bounds(new Vector3(1, 2, 3), new Vector3(2, 2, 4));
        // One division per axis yields the 2 × 2 × 2 = 8 box corners, and GetBounds rebuilds the
        // same box from them.
        var lattice = FFDBounds.ToArray(box, 1, 1, 1);
        Assert.Equal(8, lattice.Length);
        Assert.Equal(box, FFDBounds.GetBounds(lattice));

        var set = ScriptableObject.CreateInstance<MaterialSet>();
        // With the default prefix, "Skinn Skin" and "SkinnMetal" lose the leading "Skinn" and any
        // space, and a null slot is listed as "None". GetMaterial looks a material up by that
        // shortened name.
        set.materials.AddRange(new[] { Named("Skinn Skin"), null, Named("SkinnMetal") });
        Assert.Equal(new[] { "None", "Skin", "Metal" }, set.Names());
        Assert.Same(set.materials[2], set.GetMaterial("Metal"));
        // An empty prefix leaves the material names whole.
        set.prefix = "";
        Assert.Equal(new[] { "None", "Skinn Skin", "SkinnMetal" }, set.Names());
    }

    [Fact]
    public void ExcludedBoneAndRangeLeaveAMissThatTakesTheNearestMatchedTarget()
    {
        Host.Reset();
        var weights = new BoneWeight[Target.Length];
        weights[3] = new BoneWeight { boneIndex0 = 1, weight0 = 1f };
        // Target 3 (x 5.5) is weighted fully to bone 1, which is excluded, and a range of 0.3 puts
        // target 2 (x 4) out of reach of the source at 5. That source therefore misses and falls
        // back to the nearest matched target, 0.9, so it maps to index 1 at distance 4.1.
        var mapping = Threaded(weights, new[] { false, true }, 0.3f);
        Assert.Equal(new[] { 0, 1, 1 }, Mapping.MapToIndex(mapping));
        Assert.Equal(4.1f, mapping[2].m_distance, 4);
    }

    [Fact]
    public void LatticeLayerAtGroundLevelStaysAtTheBottom()
    {
        Host.Reset();
        var standing = new Bounds(new Vector3(0, 1, 0), new Vector3(2, 2, 2));
        // The box spans y 0 to 2, and two divisions in y give three layers, listed from top to
        // bottom as 2, 1 and 0.
        var heights = FFDBounds.ToArray(standing, 1, 2, 1).Select(p => p.y).Distinct();
        Assert.Equal(new[] { 2f, 1f, 0f }, heights);
    }

    [Fact]
    public void WeightColoursCoverEveryBone()
    {
        Host.Reset();
        var clusters = new WeightClusters.BoneWeightClusters();
        var bws = new[] { new BoneWeight { boneIndex0 = 0, weight0 = 1f }, new BoneWeight { boneIndex0 = 1, weight0 = 0.5f },
            new BoneWeight { boneIndex0 = 0, weight0 = 0.75f, boneIndex1 = 1, weight1 = 0.25f } };
        WeightClusters.Set(ref clusters, bws, new Transform[2]);
        var gradient = new Gradient();
        gradient.SetKeys(new[] { new GradientColorKey(Color.black, 0), new GradientColorKey(Color.white, 1) },
            new[] { new GradientAlphaKey(1, 0) });
        // Each colour follows the vertex's total weight on the black-to-white gradient. Weight 1
        // gives white, 0.5 gives mid grey, and 0.75 + 0.25 gives white.
        Assert.Equal(new[] { Color.white, new Color(0.5f, 0.5f, 0.5f), Color.white }, WeightClusters.ColorWeights(clusters, bws, gradient));
    }
}
