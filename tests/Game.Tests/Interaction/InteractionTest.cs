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
            var spawner = Part<SpawnerJugador>("Spawner");
            spawner.enabled = false;
            spawner.EsteJugador = me;
            return me;
        }

        /// <summary>The player's camera rig as the prefab holds it: first-person window four levels down child 0, the
        /// head model at child 1, the third-person and fly camera prefabs, the hand gizmos of MoverManos.</summary>
        protected static GameObject CameraPlayer() => SpawnPlayer(p =>
        {
            var t = p.transform;
            for (int i = 0; i < 3; i++) t = Part<Transform>("c" + i, t);
            var window = Part<bl_MouseLook>("Camara", t);
            window.gameObject.AddComponent<Camera>();
            Part<Transform>("Cabeza", window.transform);
            var model = Part<bl_PlayerAnimator>("Modelo", p.transform);
            model.gameObject.AddComponent<Animator>();
            model.gameObject.AddComponent<bl_HeatLookMecanim>();
            model.gameObject.AddComponent<FullBodyBipedIK>();
            p.AddComponent<bl_PlayerMovement>();
            var tp = p.AddComponent<TerceraPersona>();
            var behind = new GameObject("Vacio"); behind.transform.position = new Vector3(0, 2, -4);
            Host.Set(tp, "Vacio", behind);
            tp.ObjCamara = new GameObject("CamaraTercera", typeof(CameraFollow));
            Part<Transform>("CabezaTer", Part<Transform>("rig", tp.ObjCamara.transform));
            tp.CamaraFly = new GameObject("Fly", typeof(ExtendedFlycam));
            tp.CamaraFly.SetActive(false);

            var hands = p.AddComponent<MoverManos>();
            hands.CamaraPrimaria = window.gameObject;
            hands.VisorLeft = Part<MeshRenderer>("VisorL", p.transform).gameObject;
            hands.VisorRight = Part<MeshRenderer>("VisorR", p.transform).gameObject;
            hands.VisorLeft.transform.localPosition = new Vector3(-1, 1, 0);
            Host.Set(hands, "LeftRender", hands.VisorLeft.GetComponent<MeshRenderer>());
            Host.Set(hands, "RightRender", hands.VisorRight.GetComponent<MeshRenderer>());
            Host.Set(hands, "CamaraSecundaria", Part<Camera>("CamaraManos", p.transform).gameObject);
            hands.CanvasMovimiento = Part<Transform>("CanvasManos", p.transform).gameObject;
            hands.MiIk = model.GetComponent<FullBodyBipedIK>();
        });

        protected static SpawnerJugador Spawner => GameObject.Find("Spawner").GetComponent<SpawnerJugador>();
    }
}
