// Stand-in for the Unity engine: Renderer, MeshRenderer, MeshFilter, SkinnedMeshRenderer (nothing is drawn).
// As in Unity, `material`/`materials` give this renderer its own copies of its materials on first read (and
// `materials` returns a copy of the array), while `sharedMaterial(s)` give the assigned materials themselves.
using System;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
    public enum LightProbeUsage { Off = 0, BlendProbes = 1, UseProxyVolume = 2, CustomProvided = 4 }
}

namespace UnityEngine
{
    public enum SkinQuality { Auto = 0, Bone1 = 1, Bone2 = 2, Bone4 = 4 }

    public partial class Renderer : Component
    {
        Material[] m_materials = new Material[0];
        public bool enabled { get; set; } = true;
        public bool receiveShadows { get; set; } = true;
        public LightProbeUsage lightProbeUsage { get; set; } = LightProbeUsage.BlendProbes;

        public Material sharedMaterial
        {
            get => m_materials.Length > 0 ? m_materials[0] : null;
            set { if (m_materials.Length == 0) m_materials = new Material[1]; m_materials[0] = value; }
        }
        public Material[] sharedMaterials { get => (Material[])m_materials.Clone(); set => m_materials = (Material[])(value ?? new Material[0]).Clone(); }
        public Material material { get => m_materials.Length > 0 ? Own(0) : null; set => sharedMaterial = value; }
        public Material[] materials
        {
            get { for (int i = 0; i < m_materials.Length; i++) Own(i); return sharedMaterials; }
            set => sharedMaterials = value;
        }
        Material Own(int i)
        {
            var m = m_materials[i];
            if (m != null && m.m_owner != this) m_materials[i] = m = new Material(m) { name = m.name + " (Instance)", m_owner = this };
            return m;
        }
    }

    public partial class MeshRenderer : Renderer { }

    public sealed partial class MeshFilter : Component
    {
        Mesh m_mesh;
        public Mesh sharedMesh { get => m_mesh; set => m_mesh = value; }
        public Mesh mesh
        {
            get
            {
                if (m_mesh != null && m_mesh.m_owner != this) { var n = m_mesh.name; m_mesh = Instantiate(m_mesh); m_mesh.name = n + " Instance"; m_mesh.m_owner = this; }
                return m_mesh;
            }
            set => m_mesh = value;
        }
    }

    public partial class SkinnedMeshRenderer : Renderer
    {
        Transform[] m_bones = new Transform[0];
        float[] m_weights = new float[0];
        public Mesh sharedMesh { get; set; }
        public Transform rootBone { get; set; }
        public SkinQuality quality { get; set; }
        public Transform[] bones { get => (Transform[])m_bones.Clone(); set => m_bones = (Transform[])(value ?? new Transform[0]).Clone(); }

        public float GetBlendShapeWeight(int index) => ShapeInRange(index) ? m_weights[index] : 0f;
        public void SetBlendShapeWeight(int index, float value) { if (ShapeInRange(index)) m_weights[index] = value; }
        bool ShapeInRange(int index)
        {
            int n = sharedMesh == null ? 0 : sharedMesh.blendShapeCount;
            if (m_weights.Length != n) Array.Resize(ref m_weights, n);
            if (index >= 0 && index < n) return true;
            Debug.LogError("Array index (" + index + ") is out of bounds (size=" + n + ")");
            return false;
        }
    }
}
