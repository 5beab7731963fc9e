/*
 * Keeps an editable copy of a mesh and deforms it by a stack of per-vertex layers painted with a
 * brush, shown through hidden helper objects. InitalizeCanvas copies a renderer's shared mesh into
 * SourceMesh and DeltaMesh, then fits Layers to its vertex count. SourceMesh is the reference that
 * positions and normals are read from; DeltaMesh holds the result. UpdateLayers rebuilds all of
 * DeltaMesh as source plus CombinedDelta of the enabled layers, and refreshes the shaded,
 * wireframe and point proxies. A stroke runs UpdateBrushData, which picks vertices near a hit
 * point, feeds the brush and records them in updatedVertices. PaintUpdate then refreshes only
 * those vertices, and CanvasMouseUP resets the stroke.
 */
using DRARILOR.Skinn.Painting;
using System.Collections.Generic;
using UnityEngine;

namespace DRARILOR.Skinn
{
    /// <summary>
    /// With this attribute Unity also calls OnEnable, OnDisable and OnDestroy in edit mode, so the
    /// helper objects and mesh copies are built and torn down while editing, not only in play mode.
    /// </summary>
    [ExecuteInEditMode]
    [DisallowMultipleComponent]
    public class DeltaCanvas : MonoBehaviour
    {
        /// <summary>
        /// MinSize and MaxSize only scale BrushPower here; their product is 0.1, so BrushPower
        /// equals brushPower * brushPowerScale * 0.1 * input.Pressure.
        /// </summary>
        private const float MinSize = 0.0001f;
        private const float MaxSize = 1000f;

        /// <summary>
        /// Blend factor for the falloff range in UpdateBrushData: at 0 the largest squared in-range
        /// distance is used as is, at 1 it is multiplied by itself once more.
        /// </summary>
        public float sqrDisistanceMutipler;

        public int currentMatIndex;
        public MaterialSet materialSet;
        public Material overrideMaterial;
        public Material testMaterial;

        [Header("Rigging")]
        public SkeletalStucture skeleton;

        [Header("Brush")]
        public Brush defaultBrush;
        /// <summary>
        /// Private working copy created by CurrentBrush; this component owns and destroys it, never
        /// the preset asset it was copied from.
        /// </summary>
        private Brush brush;
        [Header("Brush Stroke")]
        public bool mirror = true;
        /// <summary>
        /// Compared against the squared world distance from the hit point when finding the closest
        /// vertex, and against the plain distance from that closest vertex when selecting painted
        /// vertices; with 0.333 the first test reaches about 0.577 units from the hit.
        /// </summary>
        public float brushSize = 0.333f;
        public float brushSizeMax = 1f;
        public MeterConverstion.DisplayUnits unitConversion = MeterConverstion.DisplayUnits.Inch;
        /// <summary>
        /// Evaluated at distance over the falloff range and subtracted from one, so a curve value
        /// of 0 gives full power and 1 gives none; with the default ease curve the centre gets full
        /// power and the edge none.
        /// </summary>
        public AnimationCurve falloff = AnimationCurve.EaseInOut(0, 0, 1, 1);
        [Range(0f, 1f)]
        public float brushPower = 0.6f;
        /// <summary>
        /// With the defaults, BrushPower is 0.6 * 0.0001 * (50 * 1000) * pressure = 3 * pressure,
        /// so this scale, not brushPower alone, sets the strength of each dab.
        /// </summary>
        [Range(1f, 1000f)]
        public int brushPowerScale = 50;

        // Property Returns brushPower working alongside PressureAmount and Scale of the pressure spectrum
        public float BrushPower { get { return brushPower * MinSize * (brushPowerScale * MaxSize / 1) * input.Pressure; } }
        /// <summary>
        /// Pen and mouse state for the current stroke; FirstClick gates PaintUpdate and Pressure
        /// feeds BrushPower.
        /// </summary>
        public Inputs input = new Inputs();
        /// <summary>
        /// Holds both mesh copies and the hidden helper objects; OnDestroy clears it.
        /// </summary>
        public Meshes canvasMesh = new Meshes();
        // Property for Getting/Setting canvas's Render mesh which properly displays changes made to it
        public Mesh DeltaMesh { get { return canvasMesh.deltaMesh; } set { canvasMesh.deltaMesh = value; } }
        // Property for Getting/Setting canvas's Source mesh, where caluclations and sample data are taken from,.
        public Mesh SourceMesh { get { return canvasMesh.sourceMesh; } set { canvasMesh.sourceMesh = value; } }
        /// <summary>
        /// Cached per-vertex colors; the getter reallocates it whenever its length no longer
        /// matches the source mesh.
        /// </summary>
        private Color[] colors = new Color[0];
        public Color[] Colors
        {
            get
            {
                if (SourceMesh == null)
                    return null;

                // Rebuilt only on a length mismatch, so after loading another mesh with the same
                // vertex count the old colors are kept. A mesh without matching colors gets a
                // fresh array of default colors, all zero, which is transparent black.
                if (colors.Length != SourceMesh.vertexCount)
                {
                    //checks if source mesh has color data if not create color array size of the source mesh
                    colors = (SourceMesh.colors != null && SourceMesh.colors.Length == SourceMesh.vertexCount) ? SourceMesh.colors : new Color[SourceMesh.vertexCount];
                }

                return colors;
            }
            // Needs SourceMesh to be set; an array of any other length is ignored and the previous
            // colors stay.
            set
            {
                //checks if there is a source mesh and if colors array size equals the source mesh vertex count
                if (SourceMesh.vertexCount == value.Length)
                {
                    colors = value;
                }
            }
        }
        /// <summary>
        /// Unity's Mesh.normals returns a new array on each call, so UpdateLayers can add to it
        /// without touching SourceMesh.
        /// </summary>
        public Vector3[] Normals { get { return SourceMesh.normals; } }

        [Header("UI")]
        public bool showDefaultInspector;

        /// <summary>
        /// Per-instance copies returned by EnforceGameObjectRenderer for the point and line
        /// proxies; UpdateBrushData writes its display colors into them.
        /// </summary>
        private Mesh selectionDisplayMesh;
        private Mesh maskDisplayMesh;

        [Header("Surface")]
        public bool usePhysX = true;
        public float minVertexHitDistance = 0.1f;
        public float normalAngle = 45f;
        public Surface surface = new Surface();

        [Header("Materials")]
        public List<SurfaceMaterial> surfaceMaterials = new List<SurfaceMaterial>();

        /// <summary>
        /// Per-vertex sub mesh ids indexed by vertex in UpdateBrushData, cached until the vertex
        /// count changes or CanvasMouseUP empties it.
        /// </summary>
        private int[] subMeshIndex = new int[0];
        // Property for Getting submesh used in Source mesh. 
        public int[] SubMeshIndex
        {
            get
            {
                if (DeltaMesh == null)
                {
                    return new int[0];
                }

                // The empty array set by CanvasMouseUP fails this length check, so the next stroke
                // recomputes the ids and picks up a change of surface.subMeshMaterials.
                if (subMeshIndex.Length != DeltaMesh.vertexCount)
                {
                    if (surface.subMeshMaterials)
                    {
                        subMeshIndex = CanvasUtility.GetSubMeshIndex(DeltaMesh, GetMaterials());
                    }
                    else
                    {
                        subMeshIndex = CanvasUtility.GetSubMeshIndex(DeltaMesh);
                    }

                }

                return subMeshIndex;
            }
        }

        public Brush[] morphBrushPresets = new Brush[0];

        [Header("DeltaModifier Layers")]
        public List<DeltaModifier> Layers = new List<DeltaModifier>();
        /// <summary>
        /// The raw value may be out of range; the property clamps it on both read and write.
        /// </summary>
        private int currentLayer;
        // Property for Getting/Setting CurrentLayer so that Layers index is saftfied when used.
        public int CurrentLayer
        {
            // Only a valid index when Layers has items; with an empty list the upper bound is -1,
            // and Mathf.Clamp then returns -1 for any non-negative value.
            get { return Mathf.Clamp(currentLayer, 0, Layers.Count - 1); }
            set { currentLayer = Mathf.Clamp(value, 0, Layers.Count - 1); }
        }
        public DeltaModifier LayerCopyPaste;
        public int selectedBlendshape;
        public List<string> blendshapeNames = new List<string>();

        /// <summary>
        /// Used as a set of vertex indices touched during the current stroke, with key and value
        /// always equal; UpdatePaintedLayer reads it and CanvasMouseUP clears it.
        /// </summary>
        public Dictionary<int, int> updatedVertices = new Dictionary<int, int>();

        [Header("Preveiw Window")]
        public Vector2 previewAngle = Vector2.zero;
        public float previewDistance = 42f;
        public Vector2 previewPan = Vector2.zero;

        [Header("Brush Control Panel")]
        public Vector2 brushControlScroll = Vector2.zero;

        [Header("Brush Settings Panel")]
        public Vector2 brushSettingsScroll = Vector2.zero;

        [Header("Brush Preset Panel")]
        public Vector2 brushPresetScroll = Vector2.zero;

        [HideInInspector]
        public Rect rectControls = new Rect();
        [HideInInspector]
        public Rect rectPresets = new Rect();
        [HideInInspector]
        public Rect rectSettings = new Rect();

        public bool displayMeshes = true;


        #region Properties
        // Property for Getting brush canvas is using. 
        public Brush CurrentBrush
        {
            get
            {
                // The brush is created lazily on first read, from defaultBrush when one is set, or
                // otherwise as a new instance named Default.
                if (brush == null)
                {
                    if (defaultBrush != null)
                    {
                        // Instantiate Brush so we can modify it in runtime if needed.
                        brush = Instantiate(defaultBrush) as Brush;
                        brush.name = defaultBrush.name;
                    }
                    else
                    {
                        // When we don't have a default brush preset create a new one in runtime.
                        brush = ScriptableObject.CreateInstance<Brush>();
                        brush.name = "Default";
                    }

                    // Each feature is copied too, so edits during painting change these copies and
                    // not the feature assets shared by the preset. Unlike the setter, names are
                    // not restored here, so the copies keep the names Instantiate gives them.
                    for (int i = 0; i < brush.features.Count; i++)
                    {
                        if (brush.features[i] != null)

                            brush.features[i] = Instantiate(brush.features[i]) as FeatureBase;
                    }
                }

                return brush;

            }
            set
            {

                // Intentional use of bool operator OVERLOAD
                if (brush)
                {
                    // Destroy is deferred and not allowed outside play mode, so edit-mode code
                    // uses DestroyImmediate; the same pattern recurs for every object this
                    // component owns.
                    if (Application.isEditor)
                        DestroyImmediate(brush);
                    else
                        Destroy(brush);
                }

                // Assigning null only drops the copy, so the next read of CurrentBrush rebuilds it
                // from defaultBrush.
                if (value == null)
                {
                    brush = null;
                }
                else
                {
                    // Instantiate Brush so we can modify it in runtime if needed.
                    brush = Instantiate(value) as Brush;
                    brush.name = value.name;

                    // Features are copied as in the getter, but each copy gets back the original
                    // feature's name.
                    for (int i = 0; i < brush.features.Count; i++)
                    {
                        if (brush.features[i] != null)
                        {
                            string name = brush.features[i].name;
                            brush.features[i] = Instantiate(brush.features[i]) as FeatureBase;
                            brush.features[i].name = name;
                        }
                    }
                }
            }
        }

        #endregion

        #region Initiation

        private void OnEnable()
        {
            // Rebuilds DeltaMesh and the proxies from the stored layers first, so the sync below
            // also covers proxies that SafeUpdate has just created.
            SafeUpdate();

            canvasMesh.SyncTransforms(transform);
        }

        private void OnDisable()
        {
            // Copies this object's pose and active state onto the helper objects.
            canvasMesh.SyncTransforms(transform);
        }

        // CleanUp on delete
        private void OnDestroy()
        {
            if (brush)
            {
                if (Application.isEditor)
                    DestroyImmediate(brush);
                else
                    Destroy(brush);
            }

            // Helper objects and render textures are hidden and not saved with the scene, so they
            // must be destroyed here explicitly.
            canvasMesh.Clear();
            SurfaceMaterial.ClearList(ref surfaceMaterials);
        }

        public bool IsActive()
        {
            // Unity's overloaded equality makes a destroyed component compare equal to null, so
            // this check also catches calls made through stale references.
            if (this == null)
                return false;

            if (!enabled)
                return false;

            if (!gameObject.activeSelf)
                return false;

            // currentLayer is checked raw here, not through the clamped CurrentLayer.
            if (currentLayer < 0)
                return false;

            if (Layers.Count < 1)
                return false;

            return true;
        }

        /// <summary>
        /// Returns true as soon as a skinned or plain mesh renderer is found, even when a warning
        /// stops setup part way, so true means a renderer was found, not that the canvas is ready.
        /// Returns false only when neither renderer type exists.
        /// </summary>
        public bool InitalizeCanvas(Renderer renderer)
        {
            Mesh meshToInitalize = null;

            // The parameter wins and a renderer on this GameObject is the fallback; the skinned
            // kind is tried before MeshRenderer.
            SkinnedMeshRenderer skinMeshRenderer = renderer as SkinnedMeshRenderer;
            if (skinMeshRenderer == null)
                skinMeshRenderer = gameObject.GetComponent<SkinnedMeshRenderer>();

            // InitalizeMesh runs before the bone checks below, so a mesh with bad bones is still
            // loaded for editing. It keeps the empty skeleton that InitalizeMesh sets, so the
            // merge-edge child test finds no children and falls back to the distance check.
            if (skinMeshRenderer != null)
            {
                // Check for a Sahred Mesh 
                meshToInitalize = skinMeshRenderer.sharedMesh;

                // Validate Shared Mesh
                if (meshToInitalize == null)
                {
                    Debug.LogWarning(skinMeshRenderer.name + "  sharedMesh is null.");
                    return true;
                }

                // Create surface material array based on shared mesh sub mesh count.
                surfaceMaterials = SetMaterials(meshToInitalize.subMeshCount, skinMeshRenderer.sharedMaterials);

                // Initalize mesh after validation
                InitalizeMesh(meshToInitalize);

                // Check for Transforms used for the bone weights of the Skinned Mesh
                Transform[] bones = skinMeshRenderer.bones;
                if (bones == null)
                {
                    Debug.LogWarning(skinMeshRenderer.name + "  bones are null.");
                    return true;
                }

                for (int i = 0; i < bones.Length; i++)
                {
                    if (bones[i] == null)
                    {
                        Debug.LogWarning(skinMeshRenderer.name + " bone" + i + "  is null.");
                        return true;
                    }
                }

                // Bone weights index both the bones array and the bind poses, so the skeleton is
                // built only when every bone is present and the two counts agree; for example, 40
                // bones against 41 bind poses stops here.
                if (bones.Length != meshToInitalize.bindposes.Length)
                {
                    Debug.LogWarning( skinMeshRenderer.name + " bone count " + bones.Length + "  is not equal to bindpose count " + meshToInitalize.bindposes.Length);
                    return true;
                }

                // Create a skeleton structure for complex bone weighted brushing
                skeleton = new SkeletalStucture(bones);

                return true;
            }

            // Reached only when no skinned renderer was found; a plain mesh gets surface materials
            // and mesh copies but no skeleton.
            MeshRenderer meshRenderer = renderer as MeshRenderer;
            if (meshRenderer == null)
                meshRenderer = gameObject.GetComponent<MeshRenderer>();

            if (meshRenderer != null)
            {
                MeshFilter meshFilter = meshRenderer.GetComponent<MeshFilter>();

                if (meshFilter == null)
                {
                    Debug.LogWarning( meshRenderer.name + "  meshFilter is null.");
                    return true;
                }

                meshToInitalize = meshFilter.sharedMesh;

                if (meshToInitalize == null)
                {
                    Debug.LogWarning(meshFilter.name + "  sharedMesh is null.");
                    return true;
                }

                // Create surface material array based on shared mesh sub mesh count.
                surfaceMaterials = SetMaterials(meshToInitalize.subMeshCount, meshRenderer.sharedMaterials);

                InitalizeMesh(meshToInitalize);

                return true;
            }


            return false; // Unable to initlaize canvas because no known Renderer was found.
        }

        /// <summary>
        /// Loads a bare mesh with no renderer, so every surface material gets a null material and
        /// no skeleton is built; mesh must not be null.
        /// </summary>
        public void InitalizeCanvas(Mesh mesh)
        {

            // Set surface materials based on submesh count. null is set since there is no material to refrence from thoughing this method.
            surfaceMaterials = SetMaterials(mesh.subMeshCount);

            InitalizeMesh(mesh);
        }

        private void InitalizeMesh(Mesh mesh)
        {
            // Cleared up front so a skeleton from a previous mesh never pairs with the new bone
            // weights; the skinned path of InitalizeCanvas rebuilds it afterwards.
            skeleton = new SkeletalStucture(); // Remove Existing Skickles as there is no renderer source left.

            // Two separate copies, so writes to DeltaMesh during painting never alter SourceMesh
            // or the asset the renderer uses.
            SourceMesh = Instantiate(mesh) as Mesh; // assigns non reference copy of mesh to Mesh
            SourceMesh.name = mesh.name ?? string.Empty;
            DeltaMesh = Instantiate(mesh) as Mesh; // assigns non reference copy of mesh to Mesh
            DeltaMesh.name = SourceMesh.name; // assigns mesh;

            UpdateBlendshapNames();

            bool isCurrentMesh = false;

            // Existing layers are kept only if the first layer's deltas have exactly this mesh's
            // vertex count; otherwise they are treated as belonging to another mesh and replaced
            // by one empty layer.
            if (Layers.Count > 0)
            {
                if (Layers[0].deltas != null)
                {
                    if (Layers[0].deltas.Length == mesh.vertexCount)
                    {
                        isCurrentMesh = true;
                    }

                }
            }

            if (!isCurrentMesh)
            {
                Layers.Clear(); // Clear out Layers that are from a different mesh.

                // Initalize new Layer
                DeltaModifier newLayer = new DeltaModifier();
                // The new layer starts with null arrays; the validation loop below turns it into a
                // full layer with zero deltas and normals, masks of 1 and weight 1.
                newLayer.name = CanvasUtility.NewName(Layers, "New Layer");
                Layers.Add(newLayer);
            }

            // Validation runs even when the layers were kept, because layers after the first might
            // still have the wrong length. Each call replaces one bad layer, so it repeats until
            // none is left.
            while (VaildateLayers()) { }
            UpdateLayers();

            // Renames the host GameObject after the mesh each time a mesh is loaded.
            gameObject.name = "Delta Canvas: " + DeltaMesh.name;
        }

        public void UpdateBlendshapNames()
        {

            //No Source mesh to us
            if (SourceMesh == null)
            {
                return;
            }

            //Comparing Blendshapes not vertex arrays as vertex count may not be the same. 
            Mesh mesh = SourceMesh;

            // Store Blendshape names
            blendshapeNames.Clear();
            // Names come from SourceMesh; with no blend shapes the list stays empty and
            // selectedBlendshape clamps to 0.
            for (int k = 0; k < mesh.blendShapeCount; k++)
            {
                blendshapeNames.Add(mesh.GetBlendShapeName(k));
            }

            // Catalog Blendshape names if two have the same name to create unique names
            blendshapeNames = CanvasUtility.CatalogNames(blendshapeNames);

            // forces the Blendshape Index to stay in bounds relitive to the count of the name array
            // its better to have the denominator add to the value
            // denominator is the known count +1 
            // if know count is 65535 then Dnominator should be 65536 as length is the highest index +1.
            selectedBlendshape = Mathf.Clamp(selectedBlendshape, 0, blendshapeNames.Count);  // denominator is the known count +1.

        }

        /// <summary>
        /// Builds one entry per sub mesh and matches materials by index, leaving missing ones null:
        /// 3 sub meshes with 2 renderer materials give a null third entry, and extra renderer
        /// materials are ignored.
        /// </summary>
        private List<SurfaceMaterial> SetMaterials(int size, Material[] sharedMaterials = null)
        {
            List<SurfaceMaterial> list = new List<SurfaceMaterial>();

            for (int i = 0; i < size; i++)
            {
                Material material = null;

                if (sharedMaterials != null && i < sharedMaterials.Length)
                {
                    material = sharedMaterials[i];
                }

                list.Add(new SurfaceMaterial() { material = material });
            }

            return list;
        }
        #endregion

        #region Simple Methods

        /// <summary>
        /// SafeUpdate calls this before touching the mesh, so nothing is rebuilt until a mesh has
        /// been loaded.
        /// </summary>
        public bool ValidateMesh()
        {
            // Validate Mesh that it can be edited
            if (DeltaMesh == null)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Mesh and Layer Methods
        /// <summary>
        /// Repairs at most one layer per call. The first layer whose deltas, normals or masks are
        /// null, or not sized to DeltaMesh's vertex count, is replaced and made current, and true
        /// is returned. Callers repeat until it returns false. DeltaMesh must be set.
        /// </summary>
        public bool VaildateLayers()
        {
            for (int i = 0; i < Layers.Count; i++)
            {
                int length = DeltaMesh.vertexCount;

                if (VaildDeltaModifier(Layers[i], length) == false)
                {
                    float[] masks = new float[length];

                    for (int j = 0; j < length; j++)
                    {
                        masks[j] = 1;
                    }

                    // The replacement keeps only the name. Painted data, weight, mask weight and
                    // expression are reset, and expression falls back to Add as the first enum
                    // value. A null name gets a fresh one from CanvasUtility.NewName.
                    DeltaModifier newLayer = new DeltaModifier()
                    {
                        name = Layers[i].name ?? CanvasUtility.NewName(Layers, "New Layer"),
                        enabled = true,
                        weight = 1,
                        deltas = new Vector3[length],
                        normals = new Vector3[length],
                        maskWeight = 1,
                        masks = masks,
                    };

                    // DeltaModifier is a struct, so the list element has to be replaced as a
                    // whole; its fields cannot be changed in place through the list indexer.
                    Layers[i] = newLayer;

                    currentLayer = i;

                    return true;
                }


            }

            return false;
        }

        /// <summary>
        /// Full rebuild: every vertex gets the source position plus the combined layer delta, and
        /// the source normal plus the combined normal offset. SourceMesh and DeltaMesh must share a
        /// vertex count and every enabled layer must be valid. SafeUpdate and InitalizeMesh ensure
        /// this by running the validation loop first.
        /// </summary>
        public void UpdateLayers()
        {
            Vector3[] vertices = SourceMesh.vertices;
            Vector3[] normals = Normals;

            for (int j = 0; j < vertices.Length; j++)
            {
                // The (1) factor leaves the delta unchanged; each layer's own weight is applied
                // inside CombinedDelta.
                vertices[j] += CombinedDelta(Layers, j) * (1);
                normals[j] += CombinedDelta(Layers, j, true) * (1);
            }

            DeltaMesh.normals = normals;
            DeltaMesh.vertices = vertices;
            DeltaMesh.colors = Colors;

            // The point and line proxies get their own mesh copies, kept so UpdateBrushData can
            // write display colors without altering DeltaMesh; the shaded proxy shows DeltaMesh
            // itself with the surface materials.
            selectionDisplayMesh = Meshes.EnforceGameObjectRenderer(canvasMesh.PointRenderer, DeltaMesh, true, MeshTopology.Points);
            maskDisplayMesh = Meshes.EnforceGameObjectRenderer(canvasMesh.TrisRenderer, DeltaMesh, true, MeshTopology.Lines);
            Meshes.EnforceGameObjectRenderer(canvasMesh.ShadedRenderer, DeltaMesh, false, MeshTopology.Triangles, GetMaterials());
        }

        /// <summary>
        /// Cheaper per-stroke form of UpdateLayers: it starts from DeltaMesh's current arrays and
        /// recomputes only the vertices in updatedVertices, so untouched vertices keep their last
        /// values.
        /// </summary>
        public void UpdatePaintedLayer()
        {
            Vector3[] sourceVerts = SourceMesh.vertices;
            Vector3[] deltaVerts = DeltaMesh.vertices;

            Vector3[] sourceNorms = SourceMesh.normals;
            Vector3[] deltaNorms = DeltaMesh.normals;


            foreach (KeyValuePair<int, int> index in updatedVertices)
            {
                // Key and value hold the same index, so updatedVertices[index.Key] is simply the
                // touched vertex.
                deltaVerts[updatedVertices[index.Key]] = sourceVerts[updatedVertices[index.Key]] + CombinedDelta(Layers, updatedVertices[index.Key]) * (1);
                deltaNorms[updatedVertices[index.Key]] = sourceNorms[updatedVertices[index.Key]] + CombinedDelta(Layers, updatedVertices[index.Key], true) * (1);
            }

            DeltaMesh.normals = deltaNorms;
            DeltaMesh.vertices = deltaVerts;
            DeltaMesh.colors = Colors;

            selectionDisplayMesh = Meshes.EnforceGameObjectRenderer(canvasMesh.PointRenderer, DeltaMesh, true, MeshTopology.Points);
            maskDisplayMesh = Meshes.EnforceGameObjectRenderer(canvasMesh.TrisRenderer, DeltaMesh, true, MeshTopology.Lines);
            Meshes.EnforceGameObjectRenderer(canvasMesh.ShadedRenderer, DeltaMesh, false, MeshTopology.Triangles, GetMaterials());
        }

        /// <summary>
        /// Same guards as IsActive minus the layer checks, plus a mesh check; with no layers at
        /// all, UpdateLayers still runs and shows the source mesh unchanged.
        /// </summary>
        public void SafeUpdate()
        {
            if (this == null)
                return;

            if (!enabled)
                return;

            if (!gameObject.activeSelf)
                return;

            if (ValidateMesh() == false)
                return;

            while (VaildateLayers()) { }
            UpdateLayers();
        }

        /// <summary>
        /// Debounces updates: each call cancels the pending one and starts a new timer, so calls at
        /// 0, 0.1 and 0.2 seconds with time 0.5 give one SafeUpdate at about 0.7 seconds.
        /// StopAllCoroutines also stops any other coroutine on this component.
        /// </summary>
        public void SafeUpdate(float time)
        {
            StopAllCoroutines();
            StartCoroutine(StartSafeUpdate(time));
        }

        private System.Collections.IEnumerator StartSafeUpdate(float time)
        {
            yield return new WaitForSeconds(time);

            SafeUpdate();
        }
        #endregion

        #region Editor Methods
        void OnUndoRedo()
        {
            //Classic Update
            SafeUpdate();

        }
        #endregion

        #region Painting Mode

        /// <summary>
        /// One painting tick. It keeps the helpers aligned with this transform, then, unless
        /// FirstClick is set, lets the brush apply its loaded data and refreshes the touched
        /// vertices. UpdateBrushData must run beforehand to fill the brush and updatedVertices.
        /// </summary>
        private void PaintUpdate()
        {
            canvasMesh.SyncTransforms(transform);

            // CanvasMouseUP sets FirstClick back to true, so nothing is applied until it is set to
            // false again.
            if (input.FirstClick)
                return;

            // Apply Brush front Feature
            CurrentBrush.ApplyBrushes();

            UpdatePaintedLayer();
        }

        /// <summary>
        /// Makes two passes over DeltaMesh's world-space vertices. The first builds mask display
        /// colors and finds the vertex closest to hitPos within brushSize. The second selects
        /// vertices around that closest vertex, weights each by falloff, bone and UV settings, and
        /// passes the result to the brush. With useBrush false it only previews the selection; with
        /// applyColor false no display colors are written.
        /// </summary>
        private void UpdateBrushData(Vector3 hitPos, bool useBrush = true, bool xAxis = false, bool applyColor = true)
        {
            Brush brush = CurrentBrush;

            // Positions are read from DeltaMesh, so the brush works on the already deformed shape,
            // not the source.
            Vector3[] currentCustomVertex = DeltaMesh.vertices;
            BoneWeight[] currentBoneWeight = DeltaMesh.boneWeights;
            Vector2[] retopUVs = DeltaMesh.uv;

            // Read once before the loops, and recomputed here if CanvasMouseUP emptied the cache.
            int[] canvasSubMeshIndex = SubMeshIndex;

            Color[] selectionShader = new Color[DeltaMesh.vertexCount];
            Color[] maskShader = new Color[DeltaMesh.vertexCount];

            // The current layer must have a masks array sized to the vertex count, which
            // VaildateLayers ensures.
            float maskWeight = Layers[CurrentLayer].maskWeight;
            float[] maskArray = Layers[CurrentLayer].masks;

            float shortestDistance = float.PositiveInfinity;
            int closestVertex = -1;
            // Largest squared hit distance among in-range vertices, later scaled by Lerp(1, max,
            // sqrDisistanceMutipler): a max of 0.25 with multiplier 0.5 becomes 0.25 * 0.625 =
            // 0.15625. curveDistance later divides by this value.
            float maxVertexDistance = 0.0f;

            for (int i = 0; i < currentCustomVertex.Length; i++)
            {
                // For Display
                if (applyColor)
                {
                    // Update Display Color for Mask Values based on the Custom Vertex's Mask Value
                    Color color = Color.black;

                    float maskValue = maskArray[i];
                    // Below 0 the color fades from green to blue, so -0.5 is halfway. Above 1 it
                    // fades from yellow to red by the excess. Within 0..1 it is black with alpha 1
                    // - mask, so mask 0.25 gives alpha 0.75.
                    if (maskValue < 0f)
                    {
                        color = Color.Lerp(Color.green, Color.blue, -maskValue);
                    }
                    else if (maskValue > 1)
                    {
                        color = Color.Lerp(Color.yellow, Color.red, maskValue - 1);
                    }
                    else
                    {
                        color.a = 1f - maskValue;
                    }

                    // maskWeight 0 makes every mask color fully clear; maskWeight 1 keeps it as
                    // computed.
                    color = Color.Lerp(Color.clear, color, maskWeight);

                    maskShader[i] = color;
                }
                Vector3 customVertex = this.transform.TransformPoint(currentCustomVertex[i]);

                // Only Affect Vertices in brushSize
                float distance = (customVertex - hitPos).sqrMagnitude;
                // Squared distance against brushSize; vertices outside are left out of both the
                // closest vertex and the falloff range, but their mask colors were already written
                // above.
                if (distance > brushSize)
                    continue;
                else if (distance > maxVertexDistance)
                    maxVertexDistance = distance;

                // Select Vertex closes to the hit.point
                if (shortestDistance > distance)
                {
                    closestVertex = i;
                    shortestDistance = distance;
                }

            }

            // Abort if no vertex is near hit
            if (closestVertex == -1)
                return;

            // Get the squared distance for Lerp power by max vertex distance
            maxVertexDistance = maxVertexDistance * Mathf.Lerp(1, maxVertexDistance, sqrDisistanceMutipler);

            // Store Min Bone Index
            int closestBoneIndex = -1;
            // closestBoneIndex stays -1 unless every vertex has a bone weight and the mesh has
            // bind poses; CanvasUtility.MaxWeightIndex fills it from the closest vertex's weight,
            // and -1 turns off the merge-edge test below.
            if (currentCustomVertex.Length == currentBoneWeight.Length && SourceMesh.bindposes.Length > 0)
            {
                // Store Closet Min Bone
                CanvasUtility.MaxWeightIndex(ref closestBoneIndex, currentBoneWeight[closestVertex]);
            }

            //Paint Action Method
            for (int index = 0; index < currentCustomVertex.Length; index++)
            {
                //Check if Sub Mesh powered option is on, discontinue index if its enabled and Indexes do not share the same sub mesh value
                if (surface.subMesh && canvasSubMeshIndex[closestVertex] != canvasSubMeshIndex[index])
                {
                    // With surface.subMesh on, painting never leaves the sub mesh that the closest
                    // vertex belongs to.
                    continue;
                }

                //Check if brush meets brushsize requirments, else continue to next index
                Vector3 closetVertex = this.transform.TransformPoint(currentCustomVertex[closestVertex]);
                Vector3 customVertex = this.transform.TransformPoint(currentCustomVertex[index]);
                // From here, distances are plain lengths measured from the closest vertex, not
                // squared lengths from the hit point.
                float distance = (closetVertex - customVertex).magnitude;

                // Merge Edge Override option will skip distance check if a neighboring vertex is within brushsize and is a bone child to the vertex nearest the brush hit point.
                bool boneChildOverride = surface.mergeEdges;
                bool mergeEdgeOverride = false; // Bool for all indexes not within brush size but on the same edge to continue operation on index.

                // Determines a Neighboring Vertex is in range and is a child bone to the closest selected vector
                if (closestBoneIndex != -1 && boneChildOverride)
                {
                    // Starts at 0 and is set by CanvasUtility.MaxWeightIndex from this vertex's
                    // weight; skeleton.IsChild answers false for bone indices the skeleton does
                    // not hold.
                    int boneIndex = 0;
                    CanvasUtility.MaxWeightIndex(ref boneIndex, currentBoneWeight[index]);

                    // A vertex whose bone is a child of the closest vertex's bone is painted
                    // regardless of distance; any other vertex still has to be within brushSize.
                    if (skeleton.IsChild(closestBoneIndex, boneIndex))
                    {
                        mergeEdgeOverride = true;
                    }
                    else if (distance > brushSize)
                    {
                        continue;
                    }
                }
                else if (distance > brushSize)
                {
                    continue;
                }

                //Enforces point distance on undearly connected vertices
                if (mergeEdgeOverride)
                {
                    // Child-bone vertices are given the edge distance, so they receive the rim's
                    // power and a range of 1 in the vertex data.
                    distance = brushSize;
                }

                // Set Uv channel of current index for UV brush methods
                Vector2 uv = retopUVs[index];

                // Check if UV Affected setting and check if vertex operation occurs in the same sub mesh
                if (surface.textureCoordinate && canvasSubMeshIndex[closestVertex] == canvasSubMeshIndex[index])
                {
                    // Use Vertex Position U and V axis' to determine brush
                    customVertex.x = customVertex.x * (1 + (retopUVs[closestVertex].x - uv.x));
                    customVertex.y = customVertex.y * (1 + (retopUVs[closestVertex].y - uv.y));

                    // Update distance since Vector position was modified
                    float texDistance = (closetVertex - customVertex).magnitude;

                    // The x and y of this vertex's world position were scaled by 1 plus its UV gap
                    // to the closest vertex, and z is left alone: a closest u of 0.6 and an own u
                    // of 0.5 multiply x by 1.1. This applies only within the closest vertex's sub
                    // mesh.
                    if (texDistance > brushSize)
                        continue;
                }

                // Brush Affected by relative Bone Weight
                float boneWeight = 1;

                // boneWeight stays 1 when bone mode is off or the mesh has no bind poses.
                if (surface.bone && DeltaMesh.bindposes.Length > 0)
                {
                    // Simple Smoothtes brush by blending the edges filter
                    if (surface.boneMode == Surface.BoneWeightMode.Simple)
                    {
                        // Determine how similar index is to the selected vector as a smooth value from 0 to 1
                        boneWeight = CanvasUtility.RelativeBoneWeight(currentBoneWeight[closestVertex], currentBoneWeight[index], (int)surface.simpleQuality);

                        if (boneWeight < 0)
                        {
                            continue; // No Connection detected discontinue to next index
                        }

                        boneWeight *= 0.124f; // Scale boneWeight by 12.4% just a personal preference to make a smaller thinner edge connection, remove to make edge connections larger.
                    }
                    else
                    {
                        // MaxWeight mode passes surface.boneMinWeight to
                        // CanvasUtility.RelativeMaxBoneWeight and, like the simple mode, skips the
                        // vertex on a negative result.
                        boneWeight = CanvasUtility.RelativeMaxBoneWeight(currentBoneWeight[closestVertex], currentBoneWeight[index], surface.boneMinWeight);
                        if (boneWeight < 0)
                        {
                            continue;  // No Connection detected discontinue to next index
                        }
                    }
                }

                // Get distance from closet vertex as a value between 0 and 1.
                float curveDistance = distance / maxVertexDistance;

                // Get vertex power based on Brush curve.
                float curvePower = falloff.Evaluate(curveDistance);

                // Just incase the brush curve is is letting out of bounds
                curvePower = Mathf.Clamp(curvePower, 0, 1);

                // Get inital power based on "Brush Power" 
                float brushPower = this.BrushPower;

                // Get bone weight influence on index power
                brushPower = Mathf.Lerp(brushPower, boneWeight, surface.boneWeightMultiplier);

                // Brush Power fade dird to disatnce of index compared to the max disatance from all indexes, so nearby indexes are more powerfull.
                curvePower = brushPower - (curvePower * brushPower);

                // Update Brush Power with Falloff Settings
                if (surface.uvX)
                    curvePower *= surface.uvxFalloff.Evaluate(Mathf.Clamp01(uv.x));

                // Here curvePower is brushPower * (1 - clamped falloff(distance /
                // maxVertexDistance)), with brushPower first blended toward boneWeight by
                // surface.boneWeightMultiplier. BrushPower 3, boneWeight 1 and multiplier 0.5
                // blend to 2, and a curve value of 0.5 leaves 1. curveDistance is not clamped, so
                // falloff may be sampled past 1. Each enabled UV curve then scales the result by
                // its value at the clamped UV.
                if (surface.uvY)
                    curvePower *= surface.uvyFalloff.Evaluate(Mathf.Clamp01(uv.y));

                // The non-short-circuit & on two bools gives the same result as &&; in preview,
                // the selected point takes the brush color at full alpha.
                if (applyColor & !useBrush)
                {
                    // No Brush just display result in Canvas Editor Display
                    Color c = brush.color;
                    c.a = 1;
                    selectionShader[index] = c;
                }

                // Continue if current brush setting are not applied.
                if (!useBrush)
                {
                    continue;
                }

                // power is scaled by the current layer's weight. mask is clamped to 0..1 even
                // though stored masks may lie outside that range. range is distance over
                // brushSize, so it reaches 1 at the brush edge and for merge-edge vertices.
                brush.LoadBrushes(new FeatureBase.VertexData()
                {
                    index = index,
                    power = (curvePower * Layers[CurrentLayer].weight),
                    mask = Mathf.Clamp(maskArray[index], 0, 1),
                    range = (distance / brushSize) * 1, // Percentage of brush size.
                }, xAxis);

                // Store 
                if (!updatedVertices.ContainsKey(index)) { updatedVertices.Add(index, index); }
            }

            // Update "Vertex Display Color" only after brush data is set.
            if (applyColor)
            {
                // Update the Vertex Display Color
                if (selectionDisplayMesh && selectionDisplayMesh.vertexCount == selectionShader.Length)
                {
                    // Each display mesh is updated only while its vertex count still matches; when
                    // useBrush is true, the selection colors stay all clear.
                    selectionDisplayMesh.colors = selectionShader;
                }

                if (maskDisplayMesh && maskDisplayMesh.vertexCount == maskShader.Length)
                {
                    maskDisplayMesh.colors = maskShader;
                }
            }

        }

        /// <summary>
        /// Ends a stroke: it re-arms FirstClick, clears the brush's loaded data, drops the sub mesh
        /// cache and forgets the touched vertices, so the next stroke starts from nothing.
        /// </summary>
        private void CanvasMouseUP()
        {
            // Refresh First Click to disable brush, Used to prevent 
            input.FirstClick = true;
            input.ClickPosition = Vector3.zero;
            // Clear Brush Data out of memory
            CurrentBrush.ClearBrushes();

            subMeshIndex = new int[0];

            updatedVertices.Clear();
        }

        #endregion

        #region Static Methods
        /// <summary>
        /// Copies the fields, but the masks, deltas and normals arrays are shared references, so
        /// writing into an element of the clone's arrays also changes the source layer.
        /// </summary>
        public static DeltaModifier CloneDeltaModifier(DeltaModifier deltaModifier)
        {
            DeltaModifier newDeltaModifer = new DeltaModifier()
            {
                name = deltaModifier.name,
                enabled = deltaModifier.enabled,
                weight = deltaModifier.weight,
                expression = deltaModifier.expression,
                masks = deltaModifier.masks,
                maskWeight = deltaModifier.maskWeight,
                deltas = deltaModifier.deltas,
                normals = deltaModifier.normals
            };

            return newDeltaModifer;
        }



        /// <summary>
        /// True only when all three per-vertex arrays exist and each has exactly count entries.
        /// </summary>
        public static bool VaildDeltaModifier(DeltaModifier deltaModifier, int count)
        {
            if (deltaModifier.deltas == null || deltaModifier.masks == null || deltaModifier.normals == null)
            {
                return false;
            }

            if (deltaModifier.deltas.Length != count || deltaModifier.masks.Length != count || deltaModifier.normals.Length != count)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Starts from zero and accumulates one offset for the vertex across the enabled layers, in
        /// list order. index must lie inside every enabled layer's arrays. Order matters for all
        /// expressions except Add and Subtract: a Multiply layer placed first leaves zero, since it
        /// multiplies the running total.
        /// </summary>
        public static Vector3 CombinedDelta(List<DeltaModifier> layers, int index, bool normals = false)
        {
            Vector3 combindDelta = Vector3.zero;

            for (int i = 0; i < layers.Count; i++)
            {
                if (layers[i].enabled == false)
                {
                    continue;
                }

                Vector3 combinedDelta = Vector3.zero;

                // Lerp(raw, raw * mask, maskWeight) equals raw * (1 - maskWeight + maskWeight *
                // mask), so mask 0.5 with maskWeight 1 halves the layer, and maskWeight 0 ignores
                // the mask.
                if (normals)
                {
                    combinedDelta = layers[i].normals[index];

                    combinedDelta = Vector3.Lerp(combinedDelta, (layers[i].normals[index] * layers[i].masks[index]), layers[i].maskWeight);
                }
                else
                {
                    combinedDelta = layers[i].deltas[index];

                    combinedDelta = Vector3.Lerp(combinedDelta, (layers[i].deltas[index] * layers[i].masks[index]), layers[i].maskWeight);
                }

                float weight = layers[i].weight;
                // Example: layer A, Add (2,0,0) with weight 1, followed by layer B, Multiply
                // (3,3,3) with weight 0.5, gives (2 * 1.5, 0, 0) = (3,0,0).
                switch (layers[i].expression)
                {
                    case DeltaCanvas.DeltaModifier.Expression.Add:
                        combindDelta += combinedDelta * weight;
                        break;
                    case DeltaCanvas.DeltaModifier.Expression.Subtract:
                        combindDelta -= combinedDelta * weight;
                        break;
                    case DeltaCanvas.DeltaModifier.Expression.Multiply:
                        combindDelta.x *= combinedDelta.x * weight;
                        combindDelta.y *= combinedDelta.y * weight;
                        combindDelta.z *= combinedDelta.z * weight;
                        break;
                    case DeltaCanvas.DeltaModifier.Expression.Divide:
                        // Divide changes a component only when the layer's weighted component is
                        // positive; a zero or negative component leaves the running total as it
                        // was.
                        if ((combinedDelta.x * weight) > 0)
                            combindDelta.x /= combinedDelta.x * weight;

                        if ((combinedDelta.y * weight) > 0)
                            combindDelta.y /= combinedDelta.y * weight;

                        if ((combinedDelta.z * weight) > 0)
                            combindDelta.z /= combinedDelta.z * weight;
                        break;
                    // Lerp moves the running total toward the layer value by weight; weight 1
                    // replaces it outright.
                    case DeltaCanvas.DeltaModifier.Expression.Lerp:
                        combindDelta = Vector3.Lerp(combindDelta, combinedDelta, weight);
                        break;
                    case DeltaCanvas.DeltaModifier.Expression.Slerp:
                        combindDelta = Vector3.Slerp(combindDelta, combinedDelta, weight);
                        break;
                    // Project and Cross replace the running total with its projection onto, or its
                    // cross product with, the weighted layer value.
                    case DeltaCanvas.DeltaModifier.Expression.Project:
                        combindDelta = Vector3.Project(combindDelta, combinedDelta * weight);
                        break;
                    case DeltaCanvas.DeltaModifier.Expression.Cross:
                        combindDelta = Vector3.Cross(combindDelta, combinedDelta * weight);
                        break;
                    default:
                        combindDelta += combinedDelta * weight;
                        break;
                }
            }

            return combindDelta;
        }

        /// <summary>
        /// Computes position and normal offsets together in one pass over Layers, and writes them
        /// into the ref arguments, replacing their previous values rather than adding to them.
        /// </summary>
        private void CombinedDelta(int index, ref Vector3 localVert, ref Vector3 localNormal)
        {
            Vector3 combindDelta = Vector3.zero;
            Vector3 combindNormal = Vector3.zero;

            for (int i = 0; i < Layers.Count; i++)
            {
                if (Layers[i].enabled == false)
                {
                    continue;
                }

                Vector3 combinedDelta = Vector3.zero;
                combinedDelta = Layers[i].deltas[index];

                combinedDelta = Vector3.Lerp(combinedDelta, (Layers[i].deltas[index] * Layers[i].masks[index]), Layers[i].maskWeight);

                Vector3 combinedNormal = Vector3.zero;
                combinedNormal = Layers[i].normals[index];

                combinedNormal = Vector3.Lerp(combinedNormal, (Layers[i].normals[index] * Layers[i].masks[index]), Layers[i].maskWeight);


                float weight = Layers[i].weight;
                switch (Layers[i].expression)
                {
                    case DeltaCanvas.DeltaModifier.Expression.Add:
                        combindDelta += combinedDelta * weight;
                        combindNormal += combinedNormal * weight;
                        break;
                    case DeltaCanvas.DeltaModifier.Expression.Subtract:
                        combindDelta -= combinedDelta * weight;
                        combindNormal -= combinedNormal * weight;
                        break;
                    case DeltaCanvas.DeltaModifier.Expression.Multiply:
                        combindDelta.x *= combinedDelta.x * weight;
                        combindDelta.y *= combinedDelta.y * weight;
                        combindDelta.z *= combinedDelta.z * weight;

                        combindNormal.x *= combinedNormal.x * weight;
                        combindNormal.y *= combinedNormal.y * weight;
                        combindNormal.z *= combinedNormal.z * weight;
                        break;
                    case DeltaCanvas.DeltaModifier.Expression.Divide:
                        if ((combinedDelta.x * weight) > 0)
                            combindDelta.x /= combinedDelta.x * weight;

                        if ((combinedDelta.y * weight) > 0)
                            combindDelta.y /= combinedDelta.y * weight;

                        if ((combinedDelta.z * weight) > 0)
                            combindDelta.z /= combinedDelta.z * weight;

                        if ((combinedDelta.x * weight) > 0)
                            combindNormal.x /= combinedNormal.x * weight;

                        if ((combinedDelta.y * weight) > 0)
                            combindNormal.y /= combinedNormal.y * weight;

                        if ((combinedDelta.z * weight) > 0)
                            combindNormal.z /= combinedNormal.z * weight;
                        break;
                    case DeltaCanvas.DeltaModifier.Expression.Lerp:
                        combindDelta = Vector3.Lerp(combindDelta, combinedDelta, weight);
                        combindNormal = Vector3.Lerp(combindNormal, combinedNormal, weight);
                        break;
                    case DeltaCanvas.DeltaModifier.Expression.Slerp:
                        combindDelta = Vector3.Slerp(combindDelta, combinedDelta, weight);
                        combindNormal = Vector3.Slerp(combindNormal, combinedNormal, weight);
                        break;
                    case DeltaCanvas.DeltaModifier.Expression.Project:
                        combindDelta = Vector3.Project(combindDelta, combinedDelta * weight);
                        combindNormal = Vector3.Project(combindNormal, combinedNormal * weight);
                        break;
                    case DeltaCanvas.DeltaModifier.Expression.Cross:
                        combindDelta = Vector3.Cross(combindDelta, combinedDelta * weight);
                        combindNormal = Vector3.Cross(combindNormal, combinedNormal * weight);
                        break;
                    default:
                        combindDelta += combinedDelta * weight;
                        combindNormal += combinedDelta * weight;
                        break;
                }
            }

            localVert = combindDelta;
            localNormal = combindNormal;
        }

        /// <summary>
        /// One material per surface material entry, in sub mesh order; when overrideMaterial is set
        /// it replaces every entry.
        /// </summary>
        private Material[] GetMaterials()
        {
            Material[] materials = new Material[surfaceMaterials.Count];

            for (int i = 0; i < materials.Length; i++)
            {
                materials[i] = surfaceMaterials[i].material;

                if (overrideMaterial)
                {
                    materials[i] = overrideMaterial;
                }
            }

            return materials;
        }
        #endregion

        /// <summary>
        /// Only shift, firstClick and pressureAmount are serialized; the other fields return to
        /// their initial values when the object is reloaded.
        /// </summary>
        [System.Serializable]
        public class Inputs
        {
            // whether shift is being held
            [SerializeField]
            private bool shift = false;

            /// <summary>
            /// Starts true, so PaintUpdate applies nothing until it has been set to false.
            /// </summary>
            [SerializeField]
            private bool firstClick = true;
            public bool FirstClick { get { return firstClick; } set { firstClick = value; } }

            // To set the amount of pressure variation in brushing with a pen.
            [SerializeField]
            private float pressureAmount = 1;
            private float pressure = 1;
            public bool Shift { get { return shift; } set { shift = value; } }
            /// <summary>
            /// PressureAmount blends between no pressure effect and raw pressure: pressure 0.4 with
            /// amount 0.5 gives Lerp(1, 0.4, 0.5) = 0.7, and amount 0 always gives 1.
            /// </summary>
            public float Pressure { get { return Mathf.Lerp(1, pressure, PressureAmount); } set { pressure = value; } }
            public float PressureAmount { get { return pressureAmount; } set { pressureAmount = value; } }

            // where the cursor currently is pointing on the canvas
            private Vector3 hitPoint = Vector3.zero;
            public Vector3 HitPoint { get { return hitPoint; } set { hitPoint = value; } }

            // Texture Coordinates to determine when cursor for point is currently pointing on in UV Space
            private Vector3 hitUV = Vector2.zero;
            public Vector3 HitUV { get { return hitUV; } set { hitUV = value; } }

            // clickPosition is a temporary marker on the canvas
            private Vector3 clickPosition = Vector3.zero;
            public Vector3 ClickPosition { get { return clickPosition; } set { clickPosition = value; } }

            // Drag position is a temporary marker on the canvas
            private Vector3 dragPostion = Vector3.zero;
            public Vector3 DragPostion { get { return dragPostion; } set { dragPostion = value; } }

            // brush handle normal
            private Vector3 brushHandleNormal = Vector3.zero;
            public Vector3 BrushHandleNormal { get { return brushHandleNormal; } set { brushHandleNormal = value; } }

            // brush handle position in world space, allows multiple brushes to be updated
            private Vector3 brushHandlePosition = Vector3.zero;
            public Vector3 BrushHandlePosition { get { return brushHandlePosition; } set { brushHandlePosition = value; } }
        }

        /// <summary>
        /// Owns the mesh copies and the hidden helper objects, each created on first access through
        /// its property. HideAndDontSave keeps them out of the hierarchy and the saved scene, and
        /// Unity does not unload them on its own, so Clear has to destroy them.
        /// </summary>
        [System.Serializable]
        public class Meshes
        {
            [Header("Mesh Internal Use Only")]
            public Mesh deltaMesh;
            public Mesh sourceMesh;

            [SerializeField]
            private Transform brushTransform;
            private const string brushTransformName = "Skinn_Canvas_Transform";
            public Transform BrushTransform
            {
                get
                {
                    if (brushTransform == null)
                    {
                        brushTransform = new GameObject(brushTransformName).transform;
                        // SyncTransforms does not move this object, unlike the renderer and
                        // collision helpers.
                        brushTransform.gameObject.hideFlags = (HideFlags.HideAndDontSave);
                    }

                    return brushTransform;
                }
            }

            [SerializeField]
            private GameObject shadedRenderer;
            private const string shadedRendererName = "Skinn_Canvas_Shaded_Mesh";
            public GameObject ShadedRenderer
            {
                get
                {
                    if (shadedRenderer == null)
                    {
                        // The point, line and shaded proxies are all created this way;
                        // EnforceGameObjectRenderer later gives each its mesh and material.
                        System.Type[] components = new System.Type[2] { typeof(MeshFilter), typeof(MeshRenderer) };
                        shadedRenderer = new GameObject(shadedRendererName, components);
                        shadedRenderer.hideFlags = (HideFlags.HideAndDontSave);
                    }

                    return shadedRenderer;
                }
            }

            [SerializeField]
            private GameObject pointRenderer;
            private const string pointRendererName = "Skinn_Canvas_Point_Mesh";
            public GameObject PointRenderer
            {
                get
                {
                    if (pointRenderer == null)
                    {
                        System.Type[] components = new System.Type[2] { typeof(MeshFilter), typeof(MeshRenderer) };
                        pointRenderer = new GameObject(pointRendererName, components);
                        pointRenderer.hideFlags = (HideFlags.HideAndDontSave);
                    }

                    return pointRenderer;
                }
            }

            [SerializeField]
            private GameObject trisRenderer;
            private const string trisRendererName = "Skinn_Canvas_Tris_Mesh";
            public GameObject TrisRenderer
            {
                get
                {
                    if (trisRenderer == null)
                    {
                        System.Type[] components = new System.Type[2] { typeof(MeshFilter), typeof(MeshRenderer) };
                        trisRenderer = new GameObject(trisRendererName, components);
                        trisRenderer.hideFlags = (HideFlags.HideAndDontSave);
                    }

                    return trisRenderer;
                }
            }

            [SerializeField]
            private GameObject collisonMesh;
            private const string collisonMeshName = "Skinn_Canvas_Collision_Mesh";
            /// <summary>
            /// Every access reassigns the collider's mesh, so the collider follows the current
            /// deltaMesh; it stays concave and is cooked with no options.
            /// </summary>
            public GameObject CollisonMesh
            {
                get
                {
                    if (collisonMesh == null)
                    {
                        System.Type[] components = new System.Type[1] { typeof(MeshCollider) };
                        collisonMesh = new GameObject(collisonMeshName, components);
                        collisonMesh.hideFlags = (HideFlags.HideAndDontSave);
                    }

                    if (deltaMesh)
                    {
                        MeshCollider mc = collisonMesh.GetComponent<MeshCollider>();

                        if (mc == null)
                        {
                            mc = collisonMesh.AddComponent<MeshCollider>();
                        }

                        mc.convex = false;
                        mc.sharedMesh = deltaMesh;
                        mc.cookingOptions = MeshColliderCookingOptions.None;
                    }

                    return collisonMesh;
                }
            }

            /// <summary>
            /// Only syncs helpers that already exist; it never creates them.
            /// </summary>
            public void SyncTransforms(Transform transform)
            {
                if (shadedRenderer != null)
                    SyncTransform(transform, shadedRenderer.transform);

                if (pointRenderer != null)
                    SyncTransform(transform, pointRenderer.transform);

                if (trisRenderer != null)
                    SyncTransform(transform, trisRenderer.transform);

                if (collisonMesh != null)
                    SyncTransform(transform, collisonMesh.transform);
            }

            private static void SyncTransform(Transform transform, Transform transformToSync)
            {
                if (transformToSync == null)
                {
                    return;
                }
                // The helpers are created without a parent, so the local rotation and scale set
                // here act as world values, copying this object's world pose.
                transformToSync.transform.position = transform.position;
                transformToSync.transform.localRotation = transform.rotation;
                transformToSync.transform.localScale = transform.lossyScale;

                // Activation is mirrored too, and only written when it differs.
                if (transformToSync.gameObject.activeSelf != transform.gameObject.activeSelf)
                {
                    transformToSync.gameObject.SetActive(transform.gameObject.activeSelf);
                }
            }

            /// <summary>
            /// Points a proxy at newMesh and returns the mesh it displays. With instantiateMesh,
            /// the proxy keeps its own dynamic, hidden copy, remade only when the vertex count
            /// changes, and receives newMesh's positions on every call; otherwise it shows newMesh
            /// itself. Sub mesh 0 is then converted to lines or points as asked. Returns null for a
            /// null newMesh.
            /// </summary>
            public static Mesh EnforceGameObjectRenderer(GameObject renderProxy, Mesh newMesh, bool instantiateMesh, MeshTopology topology, Material[] materials = null)
            {
                if (newMesh == null)
                    return null;

                // Get Filter
                MeshFilter filterProxy = renderProxy.GetComponent<MeshFilter>();
                if (filterProxy == null)
                {
                    filterProxy = renderProxy.AddComponent<MeshFilter>();
                }
                // Get Render
                MeshRenderer meshRendererProxy = renderProxy.GetComponent<MeshRenderer>();
                if (meshRendererProxy == null)
                {
                    meshRendererProxy = renderProxy.AddComponent<MeshRenderer>();
                }

                // Get Render Apply Mesh
                Mesh applyNewMesh = filterProxy.sharedMesh;

                // Instatiate New Mesh if InstantiateMesh is set to true.
                if (instantiateMesh)
                {
                    // Apply new Mesh if a mesh not found or instantiated.
                    if (applyNewMesh == null)
                    {
                        applyNewMesh = Instantiate(newMesh) as Mesh;
                        applyNewMesh.MarkDynamic();
                        applyNewMesh.hideFlags = (HideFlags.HideAndDontSave);
                        filterProxy.sharedMesh = applyNewMesh;

                        // A fresh copy starts with all-zero colors; UpdateBrushData fills them in
                        // during painting.
                        applyNewMesh.colors = new Color[applyNewMesh.vertexCount];
                    }
                    else if (applyNewMesh.vertexCount != newMesh.vertexCount)
                    {
                        // A copy left over from a mesh with another vertex count is destroyed
                        // before a new copy takes its place.
                        if (Application.isEditor)
                            DestroyImmediate(applyNewMesh);
                        else
                            Destroy(applyNewMesh);

                        // Incase mismatch happens due to new mesh isn't the same as instantiated mesh
                        // Reinstantiate the mesh.
                        applyNewMesh = Instantiate(newMesh) as Mesh;
                        applyNewMesh.MarkDynamic();
                        applyNewMesh.hideFlags = HideFlags.HideAndDontSave;
                        filterProxy.sharedMesh = applyNewMesh;

                        applyNewMesh.colors = new Color[applyNewMesh.vertexCount];
                    }

                    // Appky New Meshes Vertex Changes to instaniated mesh
                    applyNewMesh.vertices = newMesh.vertices;
                }
                else if (applyNewMesh != newMesh)
                {
                    applyNewMesh = newMesh;
                    filterProxy.sharedMesh = applyNewMesh;
                }

                // Modify Topology to from Triangles to Line
                if (topology == MeshTopology.Lines)
                {
                    // Converted once per copy; later calls already see lines and only refresh
                    // positions. Each triangle (a,b,c) becomes segments a-b, b-c and c-a, so
                    // triangle 0,1,2 adds 0,1,1,2,2,0, and an edge shared by two triangles is
                    // drawn twice. The triangles of all sub meshes go into sub mesh 0.
                    if (applyNewMesh.GetTopology(0) != MeshTopology.Lines)
                    {
                        List<int> indexList = new List<int>();
                        int[] triangles = newMesh.triangles;
                        for (int j = 0; j < triangles.Length; j += 3)
                        {
                            int t1 = triangles[j + 0];
                            int t2 = triangles[j + 1];
                            int t3 = triangles[j + 2];

                            indexList.Add(t1);
                            indexList.Add(t2);

                            indexList.Add(t2);
                            indexList.Add(t3);

                            indexList.Add(t3);
                            indexList.Add(t1);
                        }

                        applyNewMesh.SetIndices(indexList.ToArray(), MeshTopology.Lines, 0);
                    }
                }
                else if (topology == MeshTopology.Points)
                {
                    if (applyNewMesh.GetTopology(0) != MeshTopology.Points)
                    {
                        // One point index per vertex, from 0 to vertexCount - 1.
                        int[] indexes = new int[newMesh.vertexCount];

                        for (int i = 0; i < indexes.Length; i++)
                        {
                            indexes[i] = i;
                        }

                        applyNewMesh.SetIndices(indexes, MeshTopology.Points, 0);
                    }
                }
                else
                {
                    // A copy that was turned into lines or points cannot show triangles, so the
                    // proxy falls back to newMesh itself.
                    if (applyNewMesh.GetTopology(0) != MeshTopology.Triangles)
                    {
                        applyNewMesh = newMesh;
                        filterProxy.sharedMesh = applyNewMesh;
                    }
                }

                // If materials are unassigned add material based on using topology.
                if (materials == null)
                {
                    Material mat = meshRendererProxy.sharedMaterial;
                    // A default material is made only when the proxy has none. It is picked by the
                    // topology of sub mesh 0, with a built-in shader as fallback; if neither
                    // shader is found, the renderer keeps no material.
                    if (mat == null)
                    {
                        // Update Helper Shader
                        string helperShader = string.Empty;
                        string replacementShader = string.Empty;

                        switch (applyNewMesh.GetTopology(0))
                        {
                            case MeshTopology.Lines:
                                helperShader = "Hidden/SkinnVertexColorA";
                                replacementShader = "Hidden/Internal-Colored";
                                break;
                            case MeshTopology.Points:
                                helperShader = "Hidden/SkinnVertexColorB";
                                replacementShader = "Legacy Shaders/Transparent/Cutout/VertexLit";
                                break;
                            default:
                                helperShader = "Standard";
                                replacementShader = "Standard";
                                break;
                        }

                        Shader helper = Shader.Find(helperShader);
                        if (helper)
                        {
                            mat = new Material(helper);
                            mat.hideFlags = HideFlags.HideAndDontSave;
                            meshRendererProxy.sharedMaterial = mat;
                        }
                        else
                        {
                            Debug.LogWarning("Missing Shader \"" + helperShader + "\"");

                            helper = Shader.Find(replacementShader);
                            if (helper)
                            {
                                mat = new Material(helper);
                                mat.hideFlags = HideFlags.HideAndDontSave;
                                meshRendererProxy.sharedMaterial = mat;
                            }
                        }

                    }
                }
                else
                {
                    // Assign Material That was provided by the method.
                    meshRendererProxy.sharedMaterials = materials;
                }

                // For instantiated proxies this is the copy, which callers keep in order to write
                // display colors.
                return applyNewMesh;
            }

            /// <summary>
            /// Destroys every helper object that currently exists.
            /// </summary>
            public void Clear()
            {
                // Remove Renderers from the scene
                if (brushTransform)
                {
                    if (Application.isEditor)
                        DestroyImmediate(brushTransform.gameObject);
                    else
                        Destroy(brushTransform.gameObject);
                }

                // Remove Renderers from the scene
                if (shadedRenderer != null)
                {
                    if (Application.isEditor)
                        DestroyImmediate(shadedRenderer);
                    else
                        Destroy(shadedRenderer);
                }

                // Remove Renderers from the scene
                if (pointRenderer != null)
                {
                    if (Application.isEditor)
                        DestroyImmediate(pointRenderer);
                    else
                        Destroy(pointRenderer);
                }

                // Remove Renderers from the scene
                if (trisRenderer != null)
                {
                    if (Application.isEditor)
                        DestroyImmediate(trisRenderer);
                    else
                        Destroy(trisRenderer);
                }

                // Remove Renderers from the scene
                if (collisonMesh != null)
                {
                    if (Application.isEditor)
                        DestroyImmediate(collisonMesh);
                    else
                        Destroy(collisonMesh);
                }
            }
        }

        /// <summary>
        /// Flat bone table built from a skinned renderer's bone array; each bone lists the indices
        /// of the other bones that Transformation.IsChild reports as its children.
        /// </summary>
        [System.Serializable]
        public class SkeletalStucture
        {
            [System.Serializable]
            public class Bone
            {
                public string name;
                public int index;
                public int[] childIndexs;

                public Bone()
                {
                    this.name = string.Empty;
                    this.index = 0;
                    this.childIndexs = new int[0];
                }
            }

            public Bone[] bones;

            public SkeletalStucture()
            {
                bones = new Bone[0];
            }

            /// <summary>
            /// Compares every ordered pair, so n bones cost n * (n - 1) IsChild calls. Bone indices
            /// follow the order of transforms, which is the order bone weights refer to.
            /// </summary>
            public SkeletalStucture(Transform[] transforms)
            {
                bones = new Bone[transforms.Length];

                for (int i = 0; i < transforms.Length; i++)
                {
                    Bone bone = new Bone() { name = transforms[i].name, index = i };

                    List<int> indexList = new List<int>();
                    for (int j = 0; j < transforms.Length; j++)
                    {
                        if (i == j)
                            continue;

                        if (Transformation.IsChild(transforms[i], transforms[j]))
                        {
                            indexList.Add(j);
                        }
                    }
                    bone.childIndexs = indexList.ToArray();

                    bones[i] = bone;
                }



            }

            /// <summary>
            /// False when index is outside the table; otherwise true only if c appears among that
            /// bone's child indices.
            /// </summary>
            public bool IsChild(int index, int c)
            {
                if (index < 0 || index >= bones.Length)
                    return false;

                for (int i = 0; i < bones[index].childIndexs.Length; i++)
                {
                    if (bones[index].childIndexs[i] == c)
                        return true;

                }

                return false;
            }
        }

        /// <summary>
        /// Settings read by UpdateBrushData to limit and weight which vertices the brush reaches.
        /// </summary>
        [System.Serializable]
        public class Surface
        {


            [Header("Back-face")]
            public bool backface = false;

            [Header("Edges")]
            public bool mergeEdges = false;

            [Header("Sub  Mesh")]
            public bool subMesh = false;
            public bool subMeshMaterials = false;

            [Header("UV Mapping")]
            public bool textureCoordinate = false;
            public bool uvX = false;
            public AnimationCurve uvxFalloff = AnimationCurve.EaseInOut(0, 0, 1, 1);
            public bool uvY = false;
            public AnimationCurve uvyFalloff = AnimationCurve.EaseInOut(0, 0, 1, 1);
            public float textureScale = 1.0f;

            [Header("Bone Weight")]
            public bool bone = false;
            public BoneWeightMode boneMode = BoneWeightMode.Simple;
            public SkinQuality simpleQuality = SkinQuality.Auto;
            [Range(0f, 1f)]
            public float boneMinWeight = 0.1f;
            /// <summary>
            /// Blend factor from brush power toward the relative bone weight: 0 ignores bone
            /// weight, 1 uses it alone.
            /// </summary>
            [Range(0f, 1f)]
            public float boneWeightMultiplier = 0.5f;

            public enum BoneWeightMode
            {
                Simple,
                MaxWeight
            }
        }

        /// <summary>
        /// One entry per sub mesh material slot, with its textures; the render and mask textures
        /// are made on first use and released by ClearList.
        /// </summary>
        [System.Serializable]
        public class SurfaceMaterial
        {
            public Material material;
            private Material instanceMaterial;
            public Texture2D sourceTexture;
            public Texture2D newTexture;
            public RenderTexture renderTexture;
            public RenderTexture maskTexture;

            /// <summary>
            /// Read only when a texture is first created; changing the size later does not resize
            /// an existing texture.
            /// </summary>
            public int renderSize = 512;
            public int maskSize = 256;

            public Material InstanceMaterial
            {
                get
                {
                    if (instanceMaterial == null)
                    {
                        // Stays null when the shader cannot be found, which is why callers check
                        // it before use.
                        Shader helper = Shader.Find("Default-Diffuse");
                        if (helper)
                        {
                            instanceMaterial = new Material(helper);
                            instanceMaterial.hideFlags = HideFlags.HideAndDontSave;
                        }
                    }

                    return instanceMaterial;
                }
            }

            /// <summary>
            /// Clears renderTexture to transparent color and depth, then draws one sub mesh of mesh
            /// into it with pass 0 of material and the identity matrix. The previous active render
            /// texture is restored afterwards, so the caller's render target is left as it was.
            /// </summary>
            public void Render(Mesh mesh, Material material, int materialIndex)
            {
                if (renderTexture == null)
                {
                    // The new texture also becomes the main texture of InstanceMaterial when that
                    // material exists.
                    renderTexture = new RenderTexture(renderSize, renderSize, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);

                    if (InstanceMaterial != null)
                        InstanceMaterial.SetTexture("_MainTex", renderTexture);
                }

                // Store previoues render textre
                RenderTexture previousRenderTexture = RenderTexture.active;

                // Set new render texture
                RenderTexture.active = renderTexture;

                GL.Clear(true, true, Color.clear);

                material.SetPass(0);

                Graphics.DrawMeshNow(mesh, Matrix4x4.identity, materialIndex);

                // Restore another render textere
                RenderTexture.active = previousRenderTexture;
            }

            /// <summary>
            /// Works like Render, but draws into maskTexture at maskSize.
            /// </summary>
            public void RenderMask(Mesh mesh, Material material, int materialIndex)
            {
                // Made once, like the render texture; ClearList frees it.
                if (maskTexture == null)
                    maskTexture = new RenderTexture(maskSize, maskSize, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);

                // Store previoues render textre
                RenderTexture previousRenderTexture = RenderTexture.active;

                // Set new render texture
                RenderTexture.active = maskTexture;

                // Each mask starts from a blank texture.
                GL.Clear(true, true, Color.clear);

                material.SetPass(0);

                Graphics.DrawMeshNow(mesh, Matrix4x4.identity, materialIndex);

                // Restore another render textere
                RenderTexture.active = previousRenderTexture;
            }

            /// <summary>
            /// Copies renderTexture into newTexture with ReadPixels, which reads from the active
            /// render texture, hence the switch. newTexture must exist and be at least renderSize
            /// square. Apply(false, false) uploads without mipmaps and keeps the texture readable.
            /// Does nothing before Render has created the texture.
            /// </summary>
            public void Bake()
            {
                if (renderTexture == null)
                    return;

                // Store previoues render textre
                RenderTexture previousRenderTexture = RenderTexture.active;

                // Set new render texture
                RenderTexture.active = renderTexture;

                newTexture.ReadPixels(new Rect(0, 0, renderSize, renderSize), 0, 0);
                newTexture.Apply(false, false);

                // Restore another render textere
                RenderTexture.active = previousRenderTexture;

                // InstanceMaterial keeps showing renderTexture, not the baked newTexture.
                if (InstanceMaterial != null)
                    InstanceMaterial.SetTexture("_MainTex", renderTexture);
            }

            /// <summary>
            /// Destroys each entry's render and mask textures; the list and its entries are left in
            /// place.
            /// </summary>
            public static void ClearList(ref List<SurfaceMaterial> surfaceMaterials)
            {
                for (int i = 0; i < surfaceMaterials.Count; i++)
                {
                    if (surfaceMaterials[i].renderTexture != null)
                    {
                        if (Application.isEditor)
                            DestroyImmediate(surfaceMaterials[i].renderTexture);
                        else
                            Destroy(surfaceMaterials[i].renderTexture);
                    }

                    if (surfaceMaterials[i].maskTexture != null)
                    {
                        if (Application.isEditor)
                            DestroyImmediate(surfaceMaterials[i].maskTexture);
                        else
                            Destroy(surfaceMaterials[i].maskTexture);
                    }

                }
            }
        }

        /// <summary>
        /// A value type: copies share the masks, deltas and normals arrays, and list elements must
        /// be replaced whole. In a valid layer all three arrays are sized to the mesh's vertex
        /// count.
        /// </summary>
        [System.Serializable]
        public struct DeltaModifier
        {
            public string name;
            public bool enabled;
            public float weight;
            public float maskWeight;
            public Expression expression;
            /// <summary>
            /// Per-vertex mask read by CombinedDelta; values outside 0..1 are allowed, and
            /// UpdateBrushData shows them in their own colors.
            /// </summary>
            [HideInInspector]
            public float[] masks;

            [HideInInspector]
            public Vector3[] deltas;
            [HideInInspector]
            public Vector3[] normals;

            /// <summary>
            /// Add comes first, so a default-constructed layer uses Add.
            /// </summary>
            public enum Expression
            {
                Add,
                Subtract,
                Multiply,
                Divide,
                Lerp,
                Slerp,
                Project,
                Cross
            }
        }
    }
}
