// Stand-in for the Unity engine: Material (shader, colour and named properties, kept for scripts to read)
// and Shader (Find gives the one shader of that name; no shader code exists here).
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Material : Object
    {
        Dictionary<string, object> m_props = new Dictionary<string, object>();
        internal Renderer m_owner;
        public Shader shader { get; set; }

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            m_props = new Dictionary<string, object>(source.m_props);
        }
        protected internal override Object CloneObject()
        {
            var c = (Material)base.CloneObject();
            c.m_props = new Dictionary<string, object>(m_props);
            c.m_owner = null;
            return c;
        }

        public Color color { get => m_props.TryGetValue("_Color", out var c) ? (Color)c : Color.white; set => m_props["_Color"] = value; }
    }

    public sealed partial class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_found = new Dictionary<string, Shader>();
        static Shader() { Host.Resetting += s_found.Clear; }

        public static Shader Find(string name)
        {
            if (!s_found.TryGetValue(name, out var s)) s_found[name] = s = new Shader { name = name };
            return s;
        }
    }
}
