// Stand-in for the Unity engine: AnimationCurve with Keyframe (Hermite interpolation between keys, clamped
// outside them) and Gradient with its colour and alpha keys (linear blend, clamped outside the keys).
using System;
using System.Linq;

namespace UnityEngine
{
    public partial struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    [Serializable]
    public partial class AnimationCurve
    {
        Keyframe[] m_keys;
        public AnimationCurve() : this(new Keyframe[0]) { }
        public AnimationCurve(params Keyframe[] keys) { m_keys = keys.OrderBy(k => k.time).ToArray(); }

        public float Evaluate(float time)
        {
            if (m_keys.Length == 0) return 0f;
            if (time <= m_keys[0].time) return m_keys[0].value;
            for (int i = 1; i < m_keys.Length; i++)
            {
                Keyframe a = m_keys[i - 1], b = m_keys[i];
                if (time > b.time) continue;
                float dt = b.time - a.time, s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
                // Unlike Unity, this stub has no stepped keys: an infinite tangent gives an
                // infinite or NaN value here, while Unity holds the earlier key's value.
                return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent
                     + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
            }
            return m_keys[m_keys.Length - 1].value;
        }
    }

    public partial struct GradientColorKey
    {
        public Color color; public float time;
        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    public partial struct GradientAlphaKey
    {
        public float alpha, time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    [Serializable]
    public partial class Gradient
    {
        GradientColorKey[] m_colors = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        GradientAlphaKey[] m_alphas = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            m_colors = colorKeys.OrderBy(k => k.time).ToArray();
            m_alphas = alphaKeys.OrderBy(k => k.time).ToArray();
        }

        public Color Evaluate(float time)
        {
            var c = Blend(m_colors.Select(k => (k.time, k.color)).ToArray(), time);
            c.a = Blend(m_alphas.Select(k => (k.time, new Color(k.alpha, 0, 0))).ToArray(), time).r;
            return c;
        }
        static Color Blend((float time, Color c)[] keys, float t)
        {
            if (t <= keys[0].time) return keys[0].c;
            for (int i = 1; i < keys.Length; i++)
                if (t <= keys[i].time)
                    return Color.LerpUnclamped(keys[i - 1].c, keys[i].c, (t - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            return keys[keys.Length - 1].c;
        }
    }
}
