// Stand-in only (no vendor counterpart): the answer queue shared by the web-service stand-ins (PlayFab, UnnyNet,
// KTPlay). A call is answered on a later frame, as a web answer is: a hidden object kept across scenes runs the
// answers due at each Update. Forgotten on Host.Reset.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StandIns
{
    internal static class Later
    {
        static readonly List<(int frame, Action answer)> s_queue = new List<(int, Action)>();
        static Pump s_pump;
        static readonly bool s_hooked = Hook();
        static bool Hook() { Host.Resetting += () => { s_queue.Clear(); s_pump = null; }; return true; }

        /// <summary>Runs <paramref name="answer"/> on a later frame than this one.</summary>
        internal static void Post(Action answer)
        {
            _ = s_hooked;
            if (s_pump == null)
            {
                var go = new GameObject("[service answers]") { hideFlags = HideFlags.HideAndDontSave };
                UnityEngine.Object.DontDestroyOnLoad(go);
                s_pump = go.AddComponent<Pump>();
            }
            s_queue.Add((Time.frameCount, answer));
        }

        sealed class Pump : MonoBehaviour
        {
            void Update()
            {
                var due = s_queue.FindAll(q => q.frame < Time.frameCount);
                s_queue.RemoveAll(q => q.frame < Time.frameCount);
                foreach (var (_, answer) in due)
                    try { answer(); } catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
