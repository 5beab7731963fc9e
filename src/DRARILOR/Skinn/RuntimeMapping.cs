/**    RUNTIME MAPPING  
 * 
 *   This class takes the asset created by the mapping window and projects
 *   that mapping on to two contents.
 *    
 *   The first content is a SkinnedMeshRenderer; it will instantiate a new mesh using
 *   the character's bones and blendshapes
 *   
 *   The second content is a Mesh; it will instantiate and new mesh using the original
 *   Units original bone and blendshapes. 
 *   
 *   If additional blendshapes were created within the window, the blendshape values
 *   will match the from the new mesh with the character it is mapped to.  
 * 
 */
using UnityEngine;
namespace DRARILOR.Skinn {
  /// <summary>
  /// Each index array maps every vertex of a new mesh to one character vertex, and that vertex's
  /// bone weights and blendshape deltas are copied across. The new renderer is placed under the
  /// character's parent, next to the character.
  /// </summary>
  public class RuntimeMapping {

    /// <summary>
    /// Checks the asset's stored vertex count against the character's mesh, and returns null on a
    /// mismatch or a missing mesh. Then it copies mesh and skins the copy to the character's own
    /// bones and bindposes, gathering per-vertex weights and blendshapes from the character through
    /// the mapping.
    /// </summary>
    public static SkinnedMeshRenderer InstantiateToCharacter(VertexMap mappingAsset,
      SkinnedMeshRenderer character, Mesh mesh, Material[] materials =null, string name = "") {

      if (!IsVaildMapping(mappingAsset, character))
        return null;

      var map = mappingAsset.mapping;
      var newMesh = Object.Instantiate(mesh);
      newMesh.name = mesh.name;
      newMesh.bindposes = character.sharedMesh.bindposes;
      // The mapping needs one entry per vertex of mesh, because Unity requires exactly one
      // BoneWeight per vertex.
      newMesh.boneWeights = GetBoneWeights(map, character.sharedMesh.boneWeights);
      newMesh.vertices = mesh.vertices;
      MapBlendshapes(ref newMesh, character.sharedMesh, map);
      // An empty name falls back to the asset's name. SetParent with false keeps the new object's
      // local transform, so it sits at its parent's origin.
      var go = new GameObject(name != string.Empty ? name : mappingAsset.name);
      go.transform.SetParent(character.transform.parent, false);
      var smr = go.AddComponent<SkinnedMeshRenderer>();
      smr.rootBone = character.rootBone;
      smr.bones = character.bones;
      smr.quality = character.quality;
      smr.receiveShadows = character.receiveShadows;
      smr.sharedMesh = newMesh;
      if (materials != null) {
        smr.sharedMaterials = materials;
      }
      // MatchRenderers runs with mats false here, so the materials assigned just above are kept.
      MatchRenderers(ref smr, character);
      return smr;
    }
    /// <summary>
    /// Works like the asset overload but takes the raw index array and does no validation at all.
    /// The name falls back to the mesh name, or to "mesh" when that is null.
    /// </summary>
    public static SkinnedMeshRenderer InstantiateToCharacter(int[] mapping,
    SkinnedMeshRenderer character, Mesh mesh, Material[] materials = null, string name = "") {

      var newMesh = Object.Instantiate(mesh);
      newMesh.name = mesh.name;
      newMesh.bindposes = character.sharedMesh.bindposes;
      newMesh.boneWeights = GetBoneWeights(mapping, character.sharedMesh.boneWeights);
      newMesh.vertices = mesh.vertices;
      MapBlendshapes(ref newMesh, character.sharedMesh, mapping);
      var gName = mesh.name == null ? "mesh" : mesh.name;
      var go = new GameObject(name != string.Empty ? name : gName);
      go.transform.SetParent(character.transform.parent, false);
      var smr = go.AddComponent<SkinnedMeshRenderer>();
      smr.rootBone = character.rootBone;
      smr.bones = character.bones;
      smr.quality = character.quality;
      smr.receiveShadows = character.receiveShadows;
      smr.sharedMesh = newMesh;
      if (materials != null) {
        smr.sharedMaterials = materials;
      }
      MatchRenderers(ref smr, character);
      return smr;
    }

    /// <summary>
    /// Keeps the content mesh's own bone weights and bindposes and only rebuilds its blendshapes
    /// from the character through the mapping. Bones are rebound by name to the character's
    /// transforms, and mats true replaces the content's materials with the character's.
    /// </summary>
    public static SkinnedMeshRenderer InstantiateToCharacter(VertexMap mappingAsset,
      SkinnedMeshRenderer character, SkinnedMeshRenderer content, string name = "") {
      if (!IsVaildMapping(mappingAsset, character)) {
        return null;
      }
      if (!IsVaildContent(content)) {
        return null;
      }


      var map = mappingAsset.mapping;
      var newMesh = Object.Instantiate(content.sharedMesh);
      newMesh.name = content.sharedMesh.name;
      MapBlendshapes(ref newMesh, character.sharedMesh, map);

      var go = new GameObject(name != string.Empty ? name : mappingAsset.name);
      go.transform.SetParent(character.transform.parent, false);
      var smr = go.AddComponent<SkinnedMeshRenderer>();
      smr.rootBone = content.rootBone;
      smr.bones = GetBones(content, character);
      smr.sharedMesh = newMesh;
      MatchRenderers(ref smr, character, mats:true);
      return smr;
    }
    /// <summary>
    /// Raw-array variant: it checks that both renderers have a mesh but does not check the
    /// mapping's length. The name falls back to the content renderer's name.
    /// </summary>
    public static SkinnedMeshRenderer InstantiateToCharacter(int[] mapping, 
      SkinnedMeshRenderer character, SkinnedMeshRenderer content, string name = "") {
      if (!IsVaildContent(character)) {
        return null;
      }
      if (!IsVaildContent(content)) {
        return null;
      }
      var baseMesh = character.sharedMesh;
      var oldMesh = content.sharedMesh;
      var newMesh = Object.Instantiate(oldMesh);
      newMesh.name = oldMesh.name;
      MapBlendshapes(ref newMesh, baseMesh, mapping);

      var go = new GameObject(name != string.Empty ? name : content.name);
      go.transform.SetParent(character.transform.parent, false);
      var smr = go.AddComponent<SkinnedMeshRenderer>();
      smr.rootBone = content.rootBone;
      smr.bones = GetBones(content, character);
      smr.sharedMesh = newMesh;
      MatchRenderers(ref smr, character, mats: true);
      return smr;
    }
    /** This copies the attributes of the character but not the mapping
     * 
     */
    public static SkinnedMeshRenderer InstantiateToCharacter(SkinnedMeshRenderer character, SkinnedMeshRenderer content, 
    string name = "", bool instantiateMesh = false) {
      // With no mapping, the content mesh keeps its own blendshapes. Weights are copied from the
      // character only if both meshes have the same blendshape count. With instantiateMesh false,
      // the new renderer shares the content's mesh asset, so changes to that mesh show on both
      // renderers.
      if (!IsVaildContent(content)) {
        return null;
      }
      var oldMesh = content.sharedMesh;
 
      var go = new GameObject(name != string.Empty ? name : content.name);
      go.transform.SetParent(character.transform.parent, false);
      var smr = go.AddComponent<SkinnedMeshRenderer>();
      smr.rootBone = content.rootBone;
      smr.bones = GetBones(content, character);
      if (instantiateMesh) {
        var newMesh = Object.Instantiate(oldMesh);
        newMesh.name = oldMesh.name;
        smr.sharedMesh = newMesh;
      }
      else smr.sharedMesh = oldMesh;
      // The positional true is the mats argument, so the character's materials are copied.
      MatchRenderers(ref smr, character, true);
      return smr;
    }
    //   The deltas of the mapped content, 
    public static Vector3[] GetFrameDeltas(int[] targetIndex, Vector3[] deltas) {
      // Gathers by index, so output[i] = deltas[targetIndex[i]] and the result has one entry per
      // mapped vertex. Example: targetIndex {2,0,2} over deltas {a,b,c} gives {c,a,c}. An index at
      // or above deltas.Length throws.
      Vector3[] frameDeltas = new Vector3[targetIndex.Length];
      for (int i = 0; i < frameDeltas.Length; i++) {
        frameDeltas[i] = deltas[targetIndex[i]];
      }
      return frameDeltas;
    }


    /// <summary>
    /// Performs the same gather as GetFrameDeltas for skin weights: new vertex i takes all four
    /// bone indices and weights of source vertex targetIndex[i], so several new vertices may share
    /// one source weight.
    /// </summary>
    public static BoneWeight[] GetBoneWeights(int[] targetIndex, BoneWeight[] boneweights) {
      BoneWeight[] weights = new BoneWeight[targetIndex.Length];
      for (int i = 0; i < weights.Length; i++) {
        weights[i] = new BoneWeight();
        weights[i].boneIndex0 = boneweights[targetIndex[i]].boneIndex0;
        weights[i].boneIndex1 = boneweights[targetIndex[i]].boneIndex1;
        weights[i].boneIndex2 = boneweights[targetIndex[i]].boneIndex2;
        weights[i].boneIndex3 = boneweights[targetIndex[i]].boneIndex3;
        weights[i].weight0 = boneweights[targetIndex[i]].weight0;
        weights[i].weight1 = boneweights[targetIndex[i]].weight1;
        weights[i].weight2 = boneweights[targetIndex[i]].weight2;
        weights[i].weight3 = boneweights[targetIndex[i]].weight3;
      }
      return weights;
    }

    /// <summary>
    /// Rebuilds each blendshape of sourceMesh on newMesh in source order, as a single frame at
    /// weight 100 that holds only vertex deltas (normal and tangent deltas are null). Blendshapes
    /// already on newMesh are cleared first, so the result holds only shapes taken from sourceMesh.
    /// </summary>
    public static void MapBlendshapes(ref Mesh newMesh, Mesh sourceMesh, int[] mapping) {
      if (newMesh.blendShapeCount > 0)
        newMesh.ClearBlendShapes();
      for (int i = 0; i < sourceMesh.blendShapeCount; i++) {
        string bsName = sourceMesh.GetBlendShapeName(i);
        int numFrames = sourceMesh.GetBlendShapeFrameCount(i);
        // Shapes with no frames are skipped. That leaves newMesh with fewer shapes than the
        // source, and MatchRenderers then copies no weights.
        if (numFrames > 0) {
          Vector3[] deltaVertices = new Vector3[sourceMesh.vertexCount];
          // Only the last frame is read, with its index clamped to 0..1000. Three frames read
          // frame 2; one frame reads frame 0.
          sourceMesh.GetBlendShapeFrameVertices(i, Mathf.Clamp(numFrames - 1, 0, 1000), 
            deltaVertices, null, null); // the last frame
          // The mapping needs one entry per vertex of newMesh, because Unity expects the delta
          // array to match the mesh's vertex count.
          Vector3[] frameDeltas = GetFrameDeltas(mapping, deltaVertices);
          newMesh.AddBlendShapeFrame(bsName, 100f, frameDeltas, null, null);
        }
      }
    }

    /// <summary>
    /// Copies quality, shadow receiving and light probe usage from settings onto smr. Materials are
    /// copied only when mats is set; layer and tag are copied unless turned off.
    /// </summary>
    public static void MatchRenderers(ref SkinnedMeshRenderer smr, SkinnedMeshRenderer settings, 
      bool mats =false, bool layer = true, bool tag =true) {
      smr.quality = settings.quality;
      smr.receiveShadows = settings.receiveShadows;
      smr.lightProbeUsage = settings.lightProbeUsage;
      if (mats) {
        smr.sharedMaterials = settings.sharedMaterials;
      }
      if (layer) {
        smr.gameObject.layer = settings.gameObject.layer;
      }
      if (tag) {
        smr.gameObject.tag = settings.gameObject.tag;
      }
      // Weights are matched by index, which lines up only when both meshes list the same shapes in
      // the same order, as MapBlendshapes produces when no source shape was skipped.
      if (smr.sharedMesh.blendShapeCount == settings.sharedMesh.blendShapeCount) { // if they match values
        for (int i = 0; i < settings.sharedMesh.blendShapeCount; i++) {
          smr.SetBlendShapeWeight(i, settings.GetBlendShapeWeight(i));
        }
      }
    }

    /// <summary>
    /// Resolves each content bone to the character bone with the same name, keeping the content's
    /// bone order so the mesh's bone indices and bindposes still match.
    /// </summary>
    public static Transform[] GetBones(SkinnedMeshRenderer content, SkinnedMeshRenderer baseMesh) {
      Transform[] bones = new Transform[content.bones.Length];
      for (int i = 0; i < content.bones.Length; i++) {
        bones[i] = GetBoneByName(baseMesh.bones, content.bones[i].name);
      }
      return bones;
    }

    /// <summary>
    /// Linear search where the first bone with a matching name wins. An unmatched name logs a
    /// warning and returns bones[0], so vertices weighted to it follow that bone. An empty array
    /// throws.
    /// </summary>
    static Transform GetBoneByName(Transform[] bones, string name) {
      for (int i = 0; i < bones.Length; i++) {
        if (name == bones[i].name) {
          return bones[i];
        }
      }
      Debug.LogWarning("Missing Bone! :" + name + " set to bone[0]");
      return bones[0];
    }

    /// <summary>
    /// Compares only the stored count with the character's vertex count; the mapping's individual
    /// indices are not range-checked.
    /// </summary>
    static bool IsVaildMapping(int maxIndex, SkinnedMeshRenderer character) {
      var baseMesh = character.sharedMesh;
      if (baseMesh == null) {
        Debug.LogError($"{character.name} .sharedMesh is null");
        return false;
      }
      if (maxIndex != baseMesh.vertexCount) {
        Debug.LogError("Mapping is out of bounds");
        return false;
      }
      return true;
    }
    static bool IsVaildMapping(VertexMap mappingAsset, SkinnedMeshRenderer character) {
      var baseMesh = character.sharedMesh;
      if (baseMesh == null) {
        Debug.LogError($"{character.name} .sharedMesh is null");
        return false;
      }
      var maxIndex = mappingAsset.maxIndex;
      if (maxIndex != baseMesh.vertexCount) {
        Debug.LogError("Mapping is out of bounds");
        return false;
      }
      return true;
    }

    /// <summary>
    /// A null sharedMesh logs an error naming the renderer and returns false.
    /// </summary>
    static bool IsVaildContent(SkinnedMeshRenderer content) {
      var oldMesh = content.sharedMesh;
      if (oldMesh == null) {
        Debug.LogError($"{content.name} .sharedMesh is null");
        return false;
      }      
      return true;
    }
  }
}
