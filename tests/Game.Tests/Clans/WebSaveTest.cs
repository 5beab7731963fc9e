using System.Collections;
using System.Reflection;
using BayatGames.SaveGamePro.Networking;
using UnityEngine;

namespace Game.Tests.Clans
{
    /// <summary>Tests against the save server (records written and read straight, as another player's game does) and
    /// scripts laid with their UI parts.</summary>
    public abstract class WebSaveTest : World.WorldTest
    {
        protected const string Url = "http://localhost/save";

        protected static void Store<T>(string user, string id, T value, string password = "123456") => Run(new SaveGameWeb(Url, "", user, password).Save(id, value));

        protected static T Stored<T>(string user, string id)
        {
            var web = new SaveGameWeb(Url, "", user, "123456");
            Run(web.Download(id));
            return web.Load<T>();
        }

        static void Run(IEnumerator e) { while (e.MoveNext()) { } }

        /// <summary>Gives each empty serialized field of <paramref name="c"/> holding a window, list or UI part a new
        /// object of its own under c, named after the field.</summary>
        protected static T Wire<T>(T c) where T : Component
        {
            foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var t = f.FieldType;
                if (f.GetValue(c) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))
                    || !(t == typeof(GameObject) || t == typeof(Transform) || t.Namespace is "UnityEngine.UI" or "MaterialUI")) continue;
                var go = new GameObject(f.Name);
                go.transform.SetParent(c.transform);
                f.SetValue(c, t == typeof(GameObject) ? go : go.GetComponent(t) ?? go.AddComponent(t));
            }
            return c;
        }
    }
}
