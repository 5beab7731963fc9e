// Stand-in for the Unity engine: MeshCollider, the collider shaped by a mesh. It keeps its settings; Physics
// queries here test boxes and spheres only.
namespace UnityEngine
{
    public enum MeshColliderCookingOptions { None = 0 }

    public partial class MeshCollider : Collider
    {
        public bool convex { get; set; }
        public Mesh sharedMesh { get; set; }
        public MeshColliderCookingOptions cookingOptions { get; set; }
    }
}
