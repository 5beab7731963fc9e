using System;
using Game.Tests.World;
using RootMotion.FinalIK;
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

        /// <summary>The player's camera rig as the prefab holds it: first-person window four levels down child 0, the
        /// head model at child 1, the third-person and fly camera prefabs, the hand gizmos of MoverManos.</summary>
        protected static GameObject CameraPlayer() => SpawnPlayer(p =>
        {
            var t = p.transform;
            for (int i = 0; i < 3; i++) t = Child<Transform>("c" + i, t);
            var window = Child<bl_MouseLook>("Camara", t);
            window.gameObject.AddComponent<Camera>();
            Child<Transform>("Cabeza", window.transform);
            var model = Child<bl_PlayerAnimator>("Modelo", p.transform);
            model.gameObject.AddComponent<Animator>();
            model.gameObject.AddComponent<bl_HeatLookMecanim>();
            model.gameObject.AddComponent<FullBodyBipedIK>();
            p.AddComponent<bl_PlayerMovement>();
            var tp = p.AddComponent<TerceraPersona>();
            var behind = new GameObject("Vacio"); behind.transform.position = new Vector3(0, 2, -4);
            Host.Set(tp, "Vacio", behind);
            tp.ObjCamara = new GameObject("CamaraTercera", typeof(CameraFollow));
            Child<Transform>("CabezaTer", Child<Transform>("rig", tp.ObjCamara.transform));
            tp.CamaraFly = new GameObject("Fly", typeof(ExtendedFlycam));
            tp.CamaraFly.SetActive(false);

            var hands = p.AddComponent<MoverManos>();
            hands.CamaraPrimaria = window.gameObject;
            hands.VisorLeft = Child<MeshRenderer>("VisorL", p.transform).gameObject;
            hands.VisorRight = Child<MeshRenderer>("VisorR", p.transform).gameObject;
            hands.VisorLeft.transform.localPosition = new Vector3(-1, 1, 0);
            Host.Set(hands, "LeftRender", hands.VisorLeft.GetComponent<MeshRenderer>());
            Host.Set(hands, "RightRender", hands.VisorRight.GetComponent<MeshRenderer>());
            Host.Set(hands, "CamaraSecundaria", Child<Camera>("CamaraManos", p.transform).gameObject);
            hands.CanvasMovimiento = Child<Transform>("CanvasManos", p.transform).gameObject;
            hands.MiIk = model.GetComponent<FullBodyBipedIK>();
        });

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
