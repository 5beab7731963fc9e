using System;
using Game.Tests.World;
using UnityEngine;

namespace Game.Tests.Interaction
{
    /// <summary>Tests on the own spawned player: a room of one's own and the scene's "Spawner" pointing at the player.</summary>
    public abstract class InteractionTest : WorldTest
    {
        /// <summary>The prefab "Jugador" (a PhotonView plus what <paramref name="build"/> adds) spawned as the own player named "Juan".</summary>
        protected static GameObject SpawnPlayer(Action<GameObject> build)
        {
            var prefab = Host.MakePrefab(() => { var p = new GameObject("Jugador", typeof(PhotonView)); build(p); return p; });
            Host.RegisterResource("Jugador", prefab);
            EnterNewRoom();
            var me = PhotonNetwork.Instantiate("Jugador", Vector3.zero, Quaternion.identity, 0);
            me.name = "Juan";
            // Spawning itself is J50's; here the spawner only holds the player (disabled, so it does not reconnect).
            var spawner = Child<SpawnerJugador>("Spawner");
            spawner.enabled = false;
            spawner.EsteJugador = me;
            return me;
        }

        protected static SpawnerJugador Spawner => GameObject.Find("Spawner").GetComponent<SpawnerJugador>();

        /// <summary>A new object named <paramref name="name"/> with <typeparamref name="T"/>, under <paramref name="parent"/>.</summary>
        protected static T Child<T>(string name, Transform parent = null) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }
    }
}
