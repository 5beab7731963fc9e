using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HellTap.InteractionKit;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.World
{
    /// <summary>Tests in the Photon world: prefabs by resource name, a room of one's own, the start to a login in "menu2", a map
    /// with its spawner, UI parts, a picture URL.</summary>
    public abstract class WorldTest : EngineTest
    {
        /// <summary>A prefab registered under its name, as PhotonNetwork.Instantiate finds it in Resources.</summary>
        protected static GameObject Prefab(string name, params Type[] components)
        {
            var p = Host.MakePrefab(() => new GameObject(name, components));
            Host.RegisterResource(name, p);
            return p;
        }

        /// <summary>Connects and opens a new room, so this player is its master client.</summary>
        protected static void EnterNewRoom(string room = "R1")
        {
            PhotonNetwork.ConnectUsingSettings("1");
            Assert.True(Host.RunUntil(() => PhotonNetwork.connectionStateDetailed == ClientState.JoinedLobby));
            PhotonNetwork.CreateRoom(room, new RoomOptions { MaxPlayers = 4 }, null);
            Assert.True(Host.RunUntil(() => PhotonNetwork.inRoom));
        }

        /// <summary>A map scene's spawner and what it wires, filled each time the scene loads.</summary>
        protected sealed class Map
        {
            public SpawnerJugador Spawner;
            public GameObject Cargando, Desconectado, ErrorAmigo, Menu;
            public Canvas Canvas;
            public ExitGames.Demos.DemoPunVoice.PushToTalkScript Audio;
            public InteractionKit Kit;
        }

        /// <summary>The player prefab "Chico": camera four levels down child 0, voice at child 6, a hat anchor, name plate, VRM loader.</summary>
        static void PlayerPrefab()
        {
            LayerMask.SetLayerName(9, "Personaje");
            var hat = Host.MakePrefab(() => new GameObject("Hat"));
            var p = Host.MakePrefab(() =>
            {
                var root = new GameObject("Chico", typeof(PhotonView));
                var t = root.transform;
                for (int i = 0; i < 4; i++) t = Part<Transform>("c" + i, t);
                t.gameObject.AddComponent<Camera>();
                for (int i = 1; i < 6; i++) Part<Transform>("x" + i, root.transform);
                Part<PhotonVoiceRecorder>("Voz", root.transform);
                var acc = root.AddComponent<Accesorios>();
                acc.RutaCreacionCabeza = Part<Transform>("head", root.transform.GetChild(1));
                acc.RutaCreacionRightHand = Part<Transform>("hand", root.transform.GetChild(3));
                Host.Set(acc, "MisItems", new List<AccesoriosItem> { new AccesoriosItem { Item = hat, Cabeza = true, Tamaño = Vector3.one },
                    new AccesoriosItem { Item = hat, RightHand = true, Tamaño = Vector3.one } });
                var plate = root.AddComponent<portalCreate>();
                Host.Set(plate, "ImagenPerfil", Part<Image>("foto", root.transform.GetChild(2)));
                root.AddComponent<VRM.Samples.VRMRuntimeLoader>();
                return root;
            });
            Host.RegisterResource("Chico", p);
        }

        /// <summary>The map <paramref name="name"/> (a scene of the build) as it holds its spawner (34 normal characters, each a
        /// "Chico") and the custom avatars' loader, laid whenever it loads.</summary>
        protected static Map MapLayout(string name)
        {
            PlayerPrefab();
            var m = new Map();
            Host.Scenes.Add(name);
            Host.SceneLayouts[name] = () =>
            {
                new GameObject("Spawn") { tag = "SpawnerPosition" }.transform.position = new Vector3(3, 0, 0);
                m.Cargando = new GameObject("Cargando"); m.Desconectado = new GameObject("Desconectado");
                m.ErrorAmigo = new GameObject("ErrorAmigo"); m.ErrorAmigo.SetActive(false);
                m.Menu = new GameObject("Menu"); m.Menu.SetActive(false);
                var grafico = Part<MenuGrafico>("Grafico"); Host.Set(grafico, "Menu", m.Menu);
                m.Canvas = Part<Canvas>("Canvas");
                m.Audio = Part<ExitGames.Demos.DemoPunVoice.PushToTalkScript>("Audio");
                m.Kit = Part<InteractionKit>("Kit"); m.Kit.enabled = false;
                var kitObject = new GameObject("KitObject"); kitObject.SetActive(false);
                new GameObject("Cargador").AddComponent<CargarPersonajesExternos>();
                m.Spawner = Part<SpawnerJugador>("Spawner");
                m.Spawner.PadreAudio = m.Audio; m.Spawner.PadreKit = m.Kit;
                m.Spawner.PadreKit2 = Part<InteractionKitGUI>("KitGUI");
                foreach (var (f, v) in new (string, object)[] { ("JugadoresNomal", Enumerable.Repeat((GameObject)Resources.Load("Chico"), 34).ToArray()), ("VentanaCargando", m.Cargando),
                    ("Texting", Part<Text>("Texting")), ("Icon1", new GameObject("I1")), ("Icon2", new GameObject("I2")), ("VentanaDisconect", m.Desconectado),
                    ("PadreCanvasSSS", m.Canvas), ("PadreGrafico", grafico), ("InteractionKitObject", kitObject), ("VentanaErrorIrAmigo", m.ErrorAmigo) })
                    Host.Set(m.Spawner, f, v);
            };
            return m;
        }

        /// <summary>The game started and run to "menu2" (Menu2: the login screen and the kept "CHAT"), where
        /// <paramref name="user"/>, whose new account has <paramref name="friends"/> as PlayFab friends, logs in; the
        /// first character and the app version chosen, as a returning player has them.</summary>
        protected static void LogIn(string user, params string[] friends)
        {
            PlayFabClientAPI.RegisterPlayFabUser(new RegisterPlayFabUserRequest { Username = user, Password = "pw" }, null, null);
            foreach (var f in friends) PlayFabClientAPI.AddFriend(new AddFriendRequest { FriendUsername = f }, null, null);
            PlayerPrefs.SetString("Personaje", "0-0");
            PlayerPrefs.SetString("Version", "1");
            Login login = null;
            Host.SceneLayouts["menu2"] = () => login = Menu2.Lay();
            Boot.RegisterPrefabs("Stock_Style_Virtual");
            Boot.LayFirstScene("Stock_Style_Virtual");
            Assert.True(Host.RunUntil(() => login != null));
            Menu2.LogIn(login, user, "pw");
            Assert.True(Host.RunUntil(() => login.VentanaLogeado.activeSelf));
        }

        /// <summary>In a new room, the own avatar with its name plate (guild and bubble texts, picture, hidden bubble).</summary>
        protected static portalCreate Plate()
        {
            var p = Prefab("Avatar", typeof(PhotonView));
            Host.MakePrefab(() =>
            {
                var plate = p.AddComponent<portalCreate>();
                foreach (var f in new[] { "TextoGuild", "TextoBubble" }) Host.Set(plate, f, Part<Text>(f, p.transform));
                Host.Set(plate, "ImagenPerfil", Part<Image>("foto", p.transform));
                var bubble = new GameObject("bubble"); bubble.transform.SetParent(p.transform); bubble.SetActive(false);
                Host.Set(plate, "Bubble", bubble);
                return p;
            });
            EnterNewRoom();
            return PhotonNetwork.Instantiate("Avatar", Vector3.zero, Quaternion.identity, 0).GetComponent<portalCreate>();
        }

        /// <summary>A new object named <paramref name="name"/> carrying <typeparamref name="T"/>, under <paramref name="parent"/>.</summary>
        protected static T Part<T>(string name, Transform parent = null) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent);
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }

        /// <summary>Runs frames until <paramref name="cond"/> holds, for up to 5 s of real time (a download ends on another thread).</summary>
        protected static bool Downloaded(Func<bool> cond) => cond() || Wait.Until(cond, 5000, 1 / 60f);

        /// <summary>The text of the Text in <paramref name="c"/>'s field <paramref name="field"/>.</summary>
        protected static string Shown(Component c, string field) => Host.Get<Text>(c, field).text;

        /// <summary>A file:// URL of a 3x2 PNG picture.</summary>
        protected static string PictureUrl()
        {
            var path = Path.Combine(Host.PersistentDataPath, "pic.png");
            File.WriteAllBytes(path, new Texture2D(3, 2).EncodeToPNG());
            return "file://" + path;
        }
    }
}
