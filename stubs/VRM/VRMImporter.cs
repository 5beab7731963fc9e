// Stand-in for UniVRM's importer, the one step of loading a custom avatar that is UniVRM's own: building the model
// from a .vrm file's bytes. Nothing is rendered here, so the model is a blank placeholder object named "VRM".
namespace VRM
{
    public static class VRMImporter
    {
        public static UnityEngine.GameObject LoadFromBytes(byte[] bytes) => new UnityEngine.GameObject("VRM");
    }
}
