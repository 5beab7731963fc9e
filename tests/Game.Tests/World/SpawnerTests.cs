using System.Collections.Generic;
using ExitGames.Client.Photon.Chat;
using HellTap.InteractionKit;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.World
{
    // J50 joining and spawning, J54 accessories.
    public class SpawnerTests : WorldTest
    {
        sealed class Map
        {
            public SpawnerJugador Spawner;
            public GameObject Cargando, Desconectado, ErrorAmigo, Menu;
            public Canvas Canvas;
            public ExitGames.Demos.DemoPunVoice.PushToTalkScript Audio;
            public InteractionKit Kit;
            public Chat Chat;
        }

        sealed class Watcher : IChatClientListener
        {
            public readonly List<string> Seen = new List<string>();
            public void OnConnected() { }
            public void OnDisconnected() { }
            public void OnPrivateMessage(string sender, object message, string channelName) => Seen.Add(sender + ":" + message);
            public void OnStatusUpdate(string user, int status, bool gotMessage, object message) => Seen.Add(user + "=" + message);
        }

        /// <summary>The player prefab "Chico": camera four levels down child 0, voice at child 6, a hat anchor, name plate.</summary>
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
                return root;
            });
            Host.RegisterResource("Chico", p);
        }

        static Map LayMap(string name)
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
                m.Chat = Part<Chat>("CHAT");
                m.Spawner = Part<SpawnerJugador>("Spawner");
                m.Spawner.PadreChat = m.Chat; m.Spawner.PadreAudio = m.Audio; m.Spawner.PadreKit = m.Kit;
                m.Spawner.PadreKit2 = Part<InteractionKitGUI>("KitGUI");
                foreach (var (f, v) in new (string, object)[] { ("JugadoresNomal", new[] { (GameObject)Resources.Load("Chico") }), ("VentanaCargando", m.Cargando),
                    ("Texting", Part<Text>("Texting")), ("Icon1", new GameObject("I1")), ("Icon2", new GameObject("I2")), ("VentanaDisconect", m.Desconectado),
                    ("PadreCanvasSSS", m.Canvas), ("PadreGrafico", grafico), ("InteractionKitObject", kitObject), ("VentanaErrorIrAmigo", m.ErrorAmigo) })
                    Host.Set(m.Spawner, f, v);
            };
            Host.LoadScene(name);
            Host.Frame();
            return m;
        }

        /// <summary>The map laid and run until the own player has spawned.</summary>
        static Map Spawned(string name)
        {
            var m = LayMap(name);
            Assert.True(Host.RunUntil(() => m.Spawner.EsteJugador != null));
            return m;
        }

        static void Prefs(string user)
        {
            PlayerPrefs.SetString("Personaje", "0-0");
            PlayerPrefs.SetString("Username", user);
            PlayerPrefs.SetString("Version", "1");
            PlayFabClientAPI.RegisterPlayFabUser(new RegisterPlayFabUserRequest { Username = user, Password = "pw" }, null, null);
        }

        [Fact]
        public void TheSpawnerConnectsOpensTheMapsRoomAndSpawnsTheDressedPlayer()
        {
            Prefs("Juan Pérez");
            PlayerPrefs.SetString("Cabeza", "0");
            PlayerPrefs.SetString("UrlImagen", PictureUrl());
            var friend = new Watcher();
            var ana = new ChatClient(friend);
            ana.Connect("", "1", new AuthenticationValues("Ana"));
            ana.AddFriends(new[] { "Juan Pérez" });
            var m = LayMap("Playa");

            Assert.True(Host.RunUntil(() => m.Spawner.EsteJugador != null));
            var me = m.Spawner.EsteJugador;
            Assert.Equal("Juan-P-rez", me.name);
            Assert.True(me.GetComponent<PhotonView>().isMine);
            Assert.Equal(new Vector3(3, 0, 0), me.transform.position);
            Assert.Equal("Playa", PhotonNetwork.room.CustomProperties["Mapa"]);
            Assert.Equal(15, PhotonNetwork.room.MaxPlayers);
            Assert.False(m.Cargando.activeSelf);
            Assert.True(m.Menu.activeSelf);
            Assert.True(m.Kit.enabled);
            Assert.Same(me.GetComponentInChildren<Camera>(), m.Canvas.worldCamera);
            Assert.Same(me.GetComponentInChildren<PhotonVoiceRecorder>(), m.Audio.rec);
            Assert.Equal("Hat(Clone)", me.transform.Find("x1/head").GetChild(0).name);
            Assert.Equal(9, me.transform.Find("x1/head").GetChild(0).gameObject.layer);
            Assert.True(Downloaded(() => me.GetComponentInChildren<Image>().sprite != null));
            ana.Service();
            Assert.Contains("Juan Pérez=" + PhotonNetwork.room.Name + "#Playa", friend.Seen);
        }

        [Fact]
        public void APublicMapJoinsAnOpenRoomOfThatMapOnly()
        {
            Prefs("Juan");
            var lobby = new[] { "Mapa" };
            PhotonNetwork.AddPlayer("Ana", "BOSQUE1", new RoomOptions { MaxPlayers = 15, CustomRoomProperties = new ExitGames.Client.Photon.Hashtable { { "Mapa", "Bosque" } }, CustomRoomPropertiesForLobby = lobby }, "1");
            PhotonNetwork.AddPlayer("Beto", "PLAYA1", new RoomOptions { MaxPlayers = 15, CustomRoomProperties = new ExitGames.Client.Photon.Hashtable { { "Mapa", "Playa" } }, CustomRoomPropertiesForLobby = lobby }, "1");
            var m = Spawned("Playa");
            Assert.Equal("PLAYA1", PhotonNetwork.room.Name);
            Assert.Equal(2, PhotonNetwork.room.PlayerCount);
        }

        [Fact]
        public void AFailedJoinToAFriendsRoomShowsTheErrorAndOpensARoom()
        {
            Prefs("Juan");
            PlayerPrefs.SetString("IrRoom", "GONE");
            var m = Spawned("Playa");
            Assert.True(m.ErrorAmigo.activeSelf);
            Assert.NotEqual("GONE", PhotonNetwork.room.Name);
            Assert.Equal("", PlayerPrefs.GetString("IrRoom"));
        }

        [Fact]
        public void APrivateSceneJoinsOrCreatesTheNamedRoom()
        {
            Prefs("Juan");
            PlayerPrefs.SetString("SalaPrivadaNombre", "casa-de-ana");
            var m = Spawned("Private Room");
            Assert.Equal("casa-de-ana", PhotonNetwork.room.Name);
            Assert.Equal(25, PhotonNetwork.room.MaxPlayers);
        }

        [Fact]
        public void ADisconnectShowsItsWindowAndReloguearReloadsTheMap()
        {
            Prefs("Juan");
            var m = Spawned("Playa");
            PhotonNetwork.Disconnect();
            Host.Frame();
            Assert.True(m.Desconectado.activeSelf);
            var old = m.Spawner;
            m.Spawner.ReloguearEscena();
            Assert.True(Host.RunUntil(() => m.Spawner != old && m.Spawner.EsteJugador != null));
            Assert.True(PhotonNetwork.inRoom);
            Assert.False(m.Desconectado.activeSelf);
        }

        [Fact]
        public void CargarAccesorioWearsAndSavesTheItemAndMinusOneTakesAllOffEvenWithoutABackAnchor()
        {
            Prefs("Juan");
            var m = Spawned("Playa");
            var save = m.Chat.gameObject.AddComponent<SistemaGuardado>();
            save.MisDatos.Accesorios = new List<bool> { true, false };
            var panel = Lay<AccesoriosSystem>(a => { Host.Set(a, "Padre", m.Spawner); a.Botones = new List<Button> { Part<Button>("b0"), Part<Button>("b1") }; });
            Host.Frame();
            Assert.False(panel.Botones[1].interactable);
            var head = m.Spawner.EsteJugador.transform.Find("x1/head");
            var hand = m.Spawner.EsteJugador.transform.Find("x3/hand");
            panel.CargarAccesorio(0);
            panel.CargarAccesorio(1);
            Host.Frame();
            Assert.Equal(1, head.childCount);
            Assert.Equal(1, hand.childCount);
            Assert.Equal("1", PlayerPrefs.GetString("RightHand"));
            panel.CargarAccesorio(-1);
            Host.Frame();
            Assert.Equal(0, head.childCount + hand.childCount);
            Assert.Equal("", PlayerPrefs.GetString("Cabeza"));
        }

    }
}
