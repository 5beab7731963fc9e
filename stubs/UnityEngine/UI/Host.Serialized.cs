// Stand-in only (no Unity counterpart): adding a script as a scene holds it. Unity's serializer never leaves a
// serialized field of a script null: arrays and lists come empty, serializable classes (UnityEvent, AnimationCurve,
// [Serializable] classes) come as new objects. Scripts written for the editor rely on that.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>Adds the script with its serialized fields filled as Unity's serializer fills them; its Awake
        /// and OnEnable (on an active object) run after the fill.</summary>
        public static T AddComponent<T>(GameObject go) where T : Component
        {
            T c = null;
            Lay(() => { c = go.AddComponent<T>(); FillSerialized(c, 0); });
            return c;
        }

        static void FillSerialized(object target, int depth)
        {
            for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.GetValue(target) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    object v = NewSerialized(f.FieldType, depth);
                    if (v != null) f.SetValue(target, v);
                }
        }

        static object NewSerialized(Type type, int depth)
        {
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (typeof(IList).IsAssignableFrom(type) && type.IsGenericType) return Activator.CreateInstance(type);
            if (depth > 5 || !type.IsClass || type.IsAbstract || !type.IsSerializable || typeof(Delegate).IsAssignableFrom(type)
                || typeof(Object).IsAssignableFrom(type) || type == typeof(string) || type.GetConstructor(Type.EmptyTypes) == null) return null;
            object o = Activator.CreateInstance(type);
            FillSerialized(o, depth + 1);
            return o;
        }
    }
}
