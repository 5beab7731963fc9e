// Stand-in for the Unity engine: Material's textures, kept by property name ("_MainTex" for mainTexture).
namespace UnityEngine
{
    public partial class Material
    {
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public void SetTexture(string name, Texture value) => m_props[name] = value;
        public Texture GetTexture(string name) => m_props.TryGetValue(name, out var t) ? t as Texture : null;
    }
}
