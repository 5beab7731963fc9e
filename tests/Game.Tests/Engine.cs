using System;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>Each test starts from a fresh engine (the stand-in's state is static).</summary>
    public abstract class EngineTest
    {
        protected EngineTest() { Host.Reset(); }

        /// <summary>A scene object with one script whose fields are set before its Awake, as a scene holds it.</summary>
        protected static T Lay<T>(Action<T> fields = null, string name = null) where T : Component
        {
            T c = null;
            Host.Lay(() => { c = new GameObject(name ?? typeof(T).Name).AddComponent<T>(); fields?.Invoke(c); });
            return c;
        }
    }
}
