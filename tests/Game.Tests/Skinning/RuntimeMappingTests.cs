/*
 * Tests for the InstantiateToCharacter overloads of RuntimeMapping. Character builds a
 * three-vertex "Body" with two bones, two bindposes and a two-frame blend shape set to weight 30.
 * With a VertexMap, each new vertex takes the weights and shape deltas of its mapped character
 * vertex, and the renderer copies the character's skeleton, quality, layer and parent. With an
 * index array, the content renderer's bones are matched to the character's bones by name. Without
 * a mapping, the content mesh is shared unless a copy is requested.
 */
using DRARILOR.Skinn;
using UnityEngine;
using Xunit;

public class RuntimeMappingTests
{
    static Vector3 V(float x) => new Vector3(x, 0, 0);
    /// <summary>
    /// A two-bone weight: weight w on the given bone, and the rest on the other of bones 0 and 1.
    /// </summary>
    static BoneWeight W(int bone, float w) => new BoneWeight { boneIndex0 = bone, weight0 = w, boneIndex1 = 1 - bone, weight1 = 1 - w };

    // A character "Body" under "Avatar": 3 vertices on bones Hips/Spine, one blend shape "Smile" of two frames.
    static SkinnedMeshRenderer Character()
    {
        var avatar = new GameObject("Avatar");
        var body = new GameObject("Body") { layer = 8 };
        body.transform.SetParent(avatar.transform);
        var smr = body.AddComponent<SkinnedMeshRenderer>();
        var hips = new GameObject("Hips").transform;
        var spine = new GameObject("Spine").transform;
        spine.SetParent(hips);
        var mesh = new Mesh { name = "BodyMesh", vertices = new[] { V(0), V(1), V(2) } };
        mesh.boneWeights = new[] { W(0, 1f), W(1, 0.7f), W(0, 0.4f) };
        var up = Matrix4x4.identity;
        // The second bindpose is the identity shifted one unit up.
        up.m13 = 1;
        mesh.bindposes = new[] { Matrix4x4.identity, up };
        mesh.AddBlendShapeFrame("Smile", 50f, new[] { V(5), V(5), V(5) }, null, null);
        // The second frame, at weight 100, holds the deltas the mapped mesh is expected to keep.
        mesh.AddBlendShapeFrame("Smile", 100f, new[] { V(10), V(20), V(30) }, null, null);
        smr.sharedMesh = mesh;
        smr.bones = new[] { hips, spine };
        smr.rootBone = hips;
        smr.quality = SkinQuality.Bone2;
        smr.sharedMaterials = new[] { new Material(Shader.Find("Standard")) };
        // The weight 30 is expected to carry over to the new renderer.
        smr.SetBlendShapeWeight(0, 30f);
        return smr;
    }

    [Fact] // J140
    public void MeshMappedOntoCharacterTakesItsSkeletonWeightsAndShapes()
    {
        Host.Reset();
        var character = Character();
        var map = ScriptableObject.CreateInstance<VertexMap>();
        map.name = "ShirtMap";
        // Shirt vertex 0 takes character vertex 2 and shirt vertex 1 takes vertex 0; the 3 is the
        // character's vertex count.
        map.SetMapping(new[] { 2, 0 }, 3);
        var shirt = new Mesh { name = "Shirt", vertices = new[] { V(2.1f), V(0.1f) } };

        var smr = RuntimeMapping.InstantiateToCharacter(map, character, shirt);

        Assert.Equal("ShirtMap", smr.name);
        Assert.Same(character.transform.parent, smr.transform.parent);
        Assert.Equal(character.bones, smr.bones);
        Assert.Same(character.rootBone, smr.rootBone);
        Assert.Equal(SkinQuality.Bone2, smr.quality);
        Assert.Equal(8, smr.gameObject.layer);
        var mesh = smr.sharedMesh;
        Assert.Equal("Shirt", mesh.name);
        Assert.Equal(character.sharedMesh.bindposes, mesh.bindposes);
        // The weights follow the mapping: vertex 2's weight (0, 0.4) first, then vertex 0's weight
        // (0, 1).
        Assert.Equal(new[] { W(0, 0.4f), W(0, 1f) }, mesh.boneWeights);
        Assert.Equal(1, mesh.blendShapeCount);
        Assert.Equal("Smile", mesh.GetBlendShapeName(0));
        Assert.Equal(1, mesh.GetBlendShapeFrameCount(0));
        var deltas = new Vector3[2];
        mesh.GetBlendShapeFrameVertices(0, 0, deltas, null, null);
        // A single frame remains, carrying the weight-100 deltas of vertices 2 and 0, which are 30
        // and 10.
        Assert.Equal(new[] { V(30), V(10) }, deltas);
        Assert.Equal(30f, smr.GetBlendShapeWeight(0));
        // The given shirt mesh is left without shapes; the renderer holds a new mesh named after
        // it.
        Assert.Equal(0, shirt.blendShapeCount);
    }

    [Fact]
    public void MappingMadeForAnotherMeshIsRefused()
    {
        Host.Reset();
        var map = ScriptableObject.CreateInstance<VertexMap>();
        // A map made for 4 vertices does not fit the 3-vertex character, so the call returns null
        // and logs an error.
        map.SetMapping(new[] { 0 }, 4);
        Assert.Null(RuntimeMapping.InstantiateToCharacter(map, Character(), new Mesh { vertices = new[] { V(0) } }));
        Assert.Contains("Error: Mapping is out of bounds", Host.Log);
    }

    [Fact]
    public void ContentRendererIsRepointedAtTheCharactersBonesByName()
    {
        Host.Reset();
        var character = Character();
        var content = new GameObject("Hat").AddComponent<SkinnedMeshRenderer>();
        content.bones = new[] { new GameObject("Spine").transform, new GameObject("Head").transform };
        content.sharedMesh = new Mesh { vertices = new[] { V(0), V(1), V(2) } };

        var smr = RuntimeMapping.InstantiateToCharacter(new[] { 0, 1, 2 }, character, content);

        // Spine is found by name as character bone 1; Head has no match and falls back to bone 0
        // with a warning.
        Assert.Equal(new[] { character.bones[1], character.bones[0] }, smr.bones);
        Assert.Contains("Warning: Missing Bone! :Head set to bone[0]", Host.Log);
        Assert.Equal(character.sharedMaterials, smr.sharedMaterials);
        Assert.Equal(1, smr.sharedMesh.blendShapeCount);
        // The shape is added to a new mesh, and the content's own mesh is left untouched.
        Assert.Equal(0, content.sharedMesh.blendShapeCount);
    }

    [Fact]
    public void CopyWithoutMappingKeepsTheContentMeshUnlessAskedToCopyIt()
    {
        Host.Reset();
        var character = Character();
        var content = new GameObject("Hat").AddComponent<SkinnedMeshRenderer>();
        content.bones = new[] { new GameObject("Hips").transform };
        content.sharedMesh = new Mesh { name = "HatMesh" };

        // Without the copy flag the result shares the content's mesh; with "Copy" and true, a new
        // mesh with the same name is made.
        Assert.Same(content.sharedMesh, RuntimeMapping.InstantiateToCharacter(character, content).sharedMesh);
        var copied = RuntimeMapping.InstantiateToCharacter(character, content, "Copy", true).sharedMesh;
        Assert.NotSame(content.sharedMesh, copied);
        Assert.Equal("HatMesh", copied.name);
    }
}
