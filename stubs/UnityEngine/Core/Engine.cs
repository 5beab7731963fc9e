// Stand-in for the Unity engine: the player loop. Keeps the live objects, calls the scripts' messages in
// Unity's order, runs coroutines, Invoke, end-of-frame destruction, scene loads and Instantiate's copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static partial class Engine
    {
        internal sealed class InvokeEntry { public string Method; public float Due, Rate; }

        internal static bool BuildingAsset;
        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<MonoBehaviour> s_pendingWake = new List<MonoBehaviour>();
        static readonly List<(Object obj, float due)> s_destroy = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo[]> s_methods = new Dictionary<(Type, string), MethodInfo[]>();
        static int s_suspend;
        static bool s_endOfFrame;
        static (string name, int index, AsyncOperation op)? s_sceneRequest;

        internal static void Clear()
        {
            foreach (var g in s_objects) { g.m_destroyed = true; foreach (var c in g.m_components) c.m_destroyed = true; }
            s_objects.Clear(); s_behaviours.Clear(); s_coroutines.Clear(); s_pendingWake.Clear(); s_destroy.Clear();
            s_suspend = 0; s_sceneRequest = null; BuildingAsset = false;
        }

        internal static void Register(GameObject g) { if (!g.m_isAsset) s_objects.Add(g); }
        internal static IEnumerable<GameObject> LiveObjects() => s_objects.Where(g => !g.m_destroyed).ToArray();
        internal static IEnumerable<GameObject> Roots() => LiveObjects().Where(g => g.m_transform.m_parent == null);
        internal static IEnumerable<Component> LiveComponents(Type t, bool includeInactive) =>
            LiveObjects().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.m_components.Where(c => t.IsInstanceOfType(c) && !c.m_destroyed)).ToArray();

        // ---- messages ----
        static MethodInfo[] Methods(Type t, string name)
        {
            if (s_methods.TryGetValue((t, name), out var m)) return m;
            var list = new List<MethodInfo>();
            for (var ty = t; ty != null && ty != typeof(object); ty = ty.BaseType)
                list.AddRange(ty.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(x => x.Name == name && !x.IsGenericMethodDefinition));
            return s_methods[(t, name)] = list.ToArray();
        }
        internal static bool Has(object target, string name) => Methods(target.GetType(), name).Length > 0;

        /// <summary>Calls a method by name (public or not) as Unity's messages do; an exception is logged.</summary>
        internal static object Call(object target, string name, params object[] args)
        {
            TryCall(target, name, args, out var result);
            return result;
        }
        internal static bool CallMessage(object target, string name, object[] args) => TryCall(target, name, args, out _);
        static bool TryCall(object target, string name, object[] args, out object result)
        {
            result = null;
            var ms = Methods(target.GetType(), name);
            var m = ms.FirstOrDefault(x => x.GetParameters().Length == args.Length && Fits(x, args)) ?? ms.FirstOrDefault(x => x.GetParameters().Length == 0);
            if (m == null) return false;
            try { result = m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return true;
        }
        static bool Fits(MethodInfo m, object[] args)
        {
            var ps = m.GetParameters();
            for (int i = 0; i < ps.Length; i++)
                if (args[i] == null ? ps[i].ParameterType.IsValueType : !ps[i].ParameterType.IsInstanceOfType(args[i])) return false;
            return true;
        }

        // ---- life cycle ----
        internal static void Added(MonoBehaviour mb)
        {
            if (mb.m_gameObject.m_isAsset) return;
            s_behaviours.Add(mb);
            if (mb.m_gameObject.activeInHierarchy) Wake(mb);
        }
        static void Wake(MonoBehaviour mb)
        {
            if (s_suspend > 0) { if (!s_pendingWake.Contains(mb)) s_pendingWake.Add(mb); return; }
            if (mb.m_destroyed || !mb.m_gameObject.activeInHierarchy) return;
            if (!mb.m_awoken) { mb.m_awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.m_enabledCalled && !mb.m_destroyed && mb.m_gameObject.activeInHierarchy) { mb.m_enabledCalled = true; Call(mb, "OnEnable"); }
        }
        static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_enabledCalled) return;
            mb.m_enabledCalled = false;
            Call(mb, "OnDisable");
        }
        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.m_gameObject == null || mb.m_gameObject.m_isAsset || !mb.m_gameObject.activeInHierarchy) return;
            if (mb.enabled) Wake(mb); else Disable(mb);
        }
        internal static void ChangeActivation(GameObject g, Action change)
        {
            if (g.m_isAsset) { change(); return; }
            var before = g.Tree(true).Select(x => (x, x.activeInHierarchy)).ToList();
            change();
            foreach (var (x, was) in before)
            {
                bool now = x.activeInHierarchy;
                if (was == now) continue;
                foreach (var mb in x.m_components.OfType<MonoBehaviour>().ToArray())
                {
                    if (now) Wake(mb);
                    else { Disable(mb); foreach (var c in mb.m_coroutines.ToArray()) c.Stop(); }
                }
            }
        }

        /// <summary>Runs <paramref name="build"/> with Awake and OnEnable held back until it ends, as a scene load does.</summary>
        internal static void Lay(Action build)
        {
            s_suspend++;
            try { build(); }
            finally
            {
                if (--s_suspend == 0)
                    while (s_pendingWake.Count > 0) { var mb = s_pendingWake[0]; s_pendingWake.RemoveAt(0); Wake(mb); }
            }
        }

        internal static RectTransform MakeRectTransform(GameObject g)
        {
            if (g.m_transform is RectTransform rt) return rt;
            var old = g.m_transform;
            rt = new RectTransform { m_gameObject = g, m_parent = old.m_parent };
            rt.CopyLocal(old);
            if (old.m_parent != null) old.m_parent.m_children[old.m_parent.m_children.IndexOf(old)] = rt;
            foreach (var c in old.m_children) { rt.m_children.Add(c); c.m_parent = rt; }
            g.m_components[g.m_components.IndexOf(old)] = rt;
            g.m_transform = rt;
            old.m_destroyed = true;
            return rt;
        }

        // ---- destruction ----
        internal static void ScheduleDestroy(Object obj, float t) => s_destroy.Add((obj, Time.time + t));
        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed) return;
            if (obj is GameObject g)
            {
                var tree = g.Tree(true).ToList();
                foreach (var x in tree)
                    foreach (var mb in x.m_components.OfType<MonoBehaviour>().ToArray()) Disable(mb);
                foreach (var x in tree)
                    foreach (var mb in x.m_components.OfType<MonoBehaviour>().ToArray()) if (mb.m_awoken && !mb.m_destroyed) Call(mb, "OnDestroy");
                g.m_transform.m_parent?.m_children.Remove(g.m_transform);
                foreach (var x in tree)
                {
                    x.m_destroyed = true;
                    foreach (var c in x.m_components) Kill(c);
                    s_objects.Remove(x);
                }
            }
            else if (obj is Component c)
            {
                if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
                if (c is MonoBehaviour mb) { Disable(mb); if (mb.m_awoken) Call(mb, "OnDestroy"); }
                c.m_gameObject?.m_components.Remove(c);
                Kill(c);
            }
            else obj.m_destroyed = true;
        }
        static void Kill(Component c)
        {
            c.m_destroyed = true;
            if (c is MonoBehaviour mb) { s_behaviours.Remove(mb); foreach (var co in mb.m_coroutines.ToArray()) co.Stop(); s_pendingWake.Remove(mb); }
        }
        internal static void DontDestroyOnLoad(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.gameObject;
            if (g != null) g.m_transform.root.gameObject.m_dontDestroy = true;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_owner = owner, Root = routine, MethodName = name };
            c.m_stack.Push(routine);
            owner.m_coroutines.Add(c);
            s_coroutines.Add(c);
            Advance(c);
            return c;
        }
        static void Advance(Coroutine c)
        {
            while (!c.m_done)
            {
                var top = c.m_stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.Stop(); return; }
                if (!moved)
                {
                    c.m_stack.Pop();
                    if (c.m_stack.Count == 0) c.Stop();
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { c.m_stack.Push(nested); continue; }
                c.m_wait = y;
                c.m_endOfFrame = y is WaitForEndOfFrame;
                c.m_readyFrame = Time.frameCount + (c.m_endOfFrame && !s_endOfFrame ? 0 : 1);
                if (y is WaitForSeconds w) c.m_waitUntil = Time.time + w.m_seconds;
                return;
            }
        }
        static bool Ready(Coroutine c)
        {
            if (c.m_endOfFrame != s_endOfFrame || Time.frameCount < c.m_readyFrame) return false;
            switch (c.m_wait)
            {
                case WaitForSeconds _: return Time.time >= c.m_waitUntil;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                case Coroutine other: return other.m_done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }
        static void RunCoroutines()
        {
            foreach (var c in s_coroutines.ToArray())
            {
                if (c.m_done) { s_coroutines.Remove(c); continue; }
                if (c.m_owner.m_destroyed || !c.m_owner.m_gameObject.activeInHierarchy) { c.Stop(); s_coroutines.Remove(c); continue; }
                bool ready;
                try { ready = Ready(c); } catch (Exception e) { Debug.LogException(e); c.Stop(); continue; }
                if (ready) Advance(c);
            }
        }

        // ---- the frame ----
        static IEnumerable<MonoBehaviour> Running() => s_behaviours.ToArray().Where(mb => !mb.m_destroyed && mb.m_started && mb.isActiveAndEnabled);
        static void Send(IEnumerable<MonoBehaviour> list, string message)
        {
            foreach (var mb in list) if (!mb.m_destroyed && mb.isActiveAndEnabled && Has(mb, message)) Call(mb, message);
        }
        internal static void Step(float dt)
        {
            Time.Advance(dt);
            Input.BeginFrame();
            SceneStep();
            foreach (var mb in s_behaviours.ToArray())
                if (mb.m_awoken && !mb.m_started && !mb.m_destroyed && mb.isActiveAndEnabled)
                {
                    mb.m_started = true;
                    if (Call(mb, "Start") is IEnumerator e) StartCoroutine(mb, e, "Start");
                }
            var running = Running().ToArray();
            // FixedUpdate runs exactly once per step here, just before Update. Unity runs it zero
            // or more times a frame, once for each fixed timestep that has elapsed.
            Send(running, "FixedUpdate");
            Send(running, "Update");
            foreach (var mb in s_behaviours.ToArray())
                foreach (var inv in mb.m_invokes.ToArray())
                {
                    if (mb.m_destroyed || inv.Due > Time.time) continue;
                    if (inv.Rate < 0) mb.m_invokes.Remove(inv); else inv.Due += Math.Max(inv.Rate, 0.0001f);
                    if (!Has(mb, inv.Method)) Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + inv.Method + " couldn't be called.");
                    else Call(mb, inv.Method);
                }
            RunCoroutines();
            Send(Running(), "LateUpdate");
            // OnGUI is called once per step here. Unity calls it once for each GUI event, which is
            // usually several times a frame (layout, repaint and input events).
            Send(Running(), "OnGUI");
            s_endOfFrame = true;
            try { RunCoroutines(); } finally { s_endOfFrame = false; }
            foreach (var d in s_destroy.ToArray())
                if (d.due <= Time.time) { s_destroy.Remove(d); DestroyNow(d.obj); }
        }
        internal static void SendToAll(string message)
        {
            foreach (var mb in s_behaviours.ToArray()) if (!mb.m_destroyed && mb.isActiveAndEnabled) CallMessage(mb, message, Array.Empty<object>());
        }

        // ---- scenes ----
        internal static void RequestScene(string name, int index, AsyncOperation op) => s_sceneRequest = (name, index, op);
        static void SceneStep()
        {
            if (s_sceneRequest == null) return;
            var (name, index, op) = s_sceneRequest.Value;
            if (op != null)
            {
                // Load progress here is made up: it rises by 0.3 each step, capped at 0.9. The
                // scene is swapped in on the step where progress has reached 0.9 and activation is
                // allowed. In Unity, progress follows the real load, though it also waits at 0.9
                // while allowSceneActivation is false.
                op.progress = Math.Min(0.9f, op.progress + 0.3f);
                if (op.progress < 0.9f || !op.allowSceneActivation) return;
            }
            s_sceneRequest = null;
            LoadSceneNow(name, index);
            op?.Complete();
        }
        static void LoadSceneNow(string name, int index)
        {
            foreach (var root in Roots().Where(g => !g.m_dontDestroy)) DestroyNow(root);
            SceneManager.SetActive(name, index);
            Time.LevelLoaded();
            if (Host.SceneLayouts.TryGetValue(name, out var lay)) Lay(lay);
            SceneManager.RaiseLoaded();
            Host.RaiseSceneLoaded(name);
        }

        // ---- Instantiate ----
        internal static Object Instantiate(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldStays)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                var copy = original.CloneObject();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = null;
            Lay(() =>
            {
                root = CloneTree(src, map);
                foreach (var pair in map.ToArray())
                    if (pair.Value is Component c && !(c is Transform)) RemapFields(c, map);
                root.name = src.name + "(Clone)";
                var t = root.m_transform;
                if (parent == null) { t.position = src.m_transform.position; t.rotation = src.m_transform.rotation; }
                else { t.m_parent = parent; parent.m_children.Add(t); }
                if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
                else if (parent != null && worldStays) { t.position = src.m_transform.position; t.rotation = src.m_transform.rotation; }
                foreach (var g in root.Tree(false))
                    foreach (var mb in g.m_components.OfType<MonoBehaviour>()) Wake(mb);
            });
            return map[original];
        }
        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            g.m_activeSelf = src.m_activeSelf;
            if (src.m_transform is RectTransform srt)
            {
                var rt = MakeRectTransform(g);
                rt.anchorMin = srt.anchorMin; rt.anchorMax = srt.anchorMax; rt.pivot = srt.pivot; rt.sizeDelta = srt.sizeDelta;
            }
            g.m_transform.CopyLocal(src.m_transform);
            map[src] = g; map[src.m_transform] = g.m_transform;
            foreach (var c in src.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                var copy = (Component)c.NewIdentityCopy();
                copy.m_gameObject = g;
                if (copy is MonoBehaviour mb)
                {
                    mb.m_awoken = mb.m_started = mb.m_enabledCalled = false;
                    mb.m_coroutines = new List<Coroutine>(); mb.m_invokes = new List<InvokeEntry>();
                    if (!g.m_isAsset) s_behaviours.Add(mb);
                }
                g.m_components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in src.m_transform.m_children)
            {
                var cg = CloneTree(child.gameObject, map);
                cg.m_transform.m_parent = g.m_transform;
                g.m_transform.m_children.Add(cg.m_transform);
            }
            return g;
        }
        static readonly Type[] s_coreTypes = { typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Object) };
        static void RemapFields(object target, Dictionary<Object, Object> map)
        {
            // Every instance field declared below the engine's base types is visited, private and
            // NonSerialized ones included. References into the copied tree are pointed at their
            // copies. Unity's Instantiate remaps only fields its serializer handles.
            for (var t = target.GetType(); t != null && !s_coreTypes.Contains(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly && f.FieldType.IsValueType) continue;
                    var v = f.GetValue(target);
                    var nv = CloneValue(v, map, 0);
                    if (!ReferenceEquals(v, nv)) f.SetValue(target, nv);
                }
        }
        static readonly MethodInfo s_memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static object CloneValue(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Delegate d:
                    if (!d.GetInvocationList().Any(x => x.Target is Object ot && map.ContainsKey(ot))) return v;
                    return Delegate.Combine(d.GetInvocationList().Select(x => x.Target is Object ot && map.TryGetValue(ot, out var nt)
                        ? Delegate.CreateDelegate(x.GetType(), nt, x.Method) : x).ToArray());
                case Array a:
                    if (a.GetType().GetElementType().IsPrimitive) return a.Clone();
                    var na = (Array)a.Clone();
                    for (int i = 0; i < na.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map, depth + 1), i);
                    return na;
            }
            var type = v.GetType();
            // Past six levels of nesting, a value stays shared with the original instead of being
            // copied. Unity's serializer, which Instantiate goes through, copies serializable
            // classes down to ten levels.
            if (type.IsPrimitive || type.IsEnum || depth > 6) return v;
            var generic = type.IsGenericType ? type.GetGenericTypeDefinition() : null;
            // Dictionaries, lists and hash sets are rebuilt here with their entries remapped.
            // Unity does not serialize dictionaries or hash sets, so its Instantiate does not
            // carry their contents into the copy.
            if (generic == typeof(Dictionary<,>))
            {
                var dict = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry e in (IDictionary)v) dict.Add(CloneValue(e.Key, map, depth + 1), CloneValue(e.Value, map, depth + 1));
                return dict;
            }
            if (generic == typeof(List<>) || generic == typeof(HashSet<>))
            {
                var list = Activator.CreateInstance(type);
                var add = type.GetMethod("Add");
                foreach (var item in (IEnumerable)v) add.Invoke(list, new[] { CloneValue(item, map, depth + 1) });
                return list;
            }
            if (!type.IsSerializable || (type.Namespace ?? "").StartsWith("System")) return v;
            var copy = s_memberwise.Invoke(v, null);
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.FieldType.IsPrimitive) f.SetValue(copy, CloneValue(f.GetValue(copy), map, depth + 1));
            return copy;
        }
    }
}
