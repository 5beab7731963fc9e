/*
 * Tests how a map scene's spawner joins or creates a Photon room and spawns the own player, using
 * the map, login and prefab helpers from WorldTest. Spawned is the shared setup step: it lays the
 * map, loads the scene and runs frames until the spawner's EsteJugador is set, so each test checks
 * a player that has already spawned. The tests cover room choice for a public map, a friend's room
 * and a private room, then a disconnect followed by a reload, and wearing accessories. Each test
 * logs in before it loads a map.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.World
{
    // J50 joining and spawning, J54 accessories.
    public class SpawnerTests : WorldTest
    {
        /// <summary>The map loaded and run until the own player has spawned.</summary>
        static Map Spawned(string name)
        {
            // MapLayout registers the scene and its layout before LoadScene, so the layout runs
            // when the scene loads and fills m.
            var m = MapLayout(name);
            Host.LoadScene(name);
            // The ?. covers frames before the layout has created the spawner.
            Assert.True(Host.RunUntil(() => m.Spawner?.EsteJugador != null));
            return m;
        }

        [Fact]
        public void TheSpawnerConnectsOpensTheMapsRoomAndSpawnsTheDressedPlayer()
        {
            LogIn("Juan Pérez");
            PlayerPrefs.SetString("Cabeza", "0");
            KTAccountManager.CurrentAccount().headerUrl = PictureUrl();
            var m = Spawned("Playa");
            var me = m.Spawner.EsteJugador;
            // The space and the é in "Juan Pérez" each become a hyphen in the spawned object's
            // name.
            Assert.Equal("Juan-P-rez", me.name);
            Assert.True(me.GetComponent<PhotonView>().isMine);
            // This is the position of the "Spawn" object that MapLayout tags SpawnerPosition.
            Assert.Equal(new Vector3(3, 0, 0), me.transform.position);
            Assert.Equal("Playa", PhotonNetwork.room.CustomProperties["Mapa"]);
            Assert.Equal(15, PhotonNetwork.room.MaxPlayers);
            Assert.False(m.Cargando.activeSelf);
            Assert.True(m.Menu.activeSelf);
            Assert.True(m.Kit.enabled);
            Assert.Same(me.GetComponentInChildren<Camera>(), m.Canvas.worldCamera);
            Assert.Same(me.GetComponentInChildren<PhotonVoiceRecorder>(), m.Audio.rec);
            // Cabeza "0" selects the first MisItems entry, the hat with Cabeza set, so its clone
            // sits under x1/head on layer 9, which PlayerPrefab names "Personaje".
            Assert.Equal("Hat(Clone)", me.transform.Find("x1/head").GetChild(0).name);
            Assert.Equal(9, me.transform.Find("x1/head").GetChild(0).gameObject.layer);
            // The picture comes from the file URL set above, so this waits up to 5 s of real time.
            Assert.True(Downloaded(() => me.GetComponentInChildren<Image>().sprite != null));
        }

        [Fact]
        public void APublicMapJoinsAnOpenRoomOfThatMapOnly()
        {
            LogIn("Juan");
            var lobby = new[] { "Mapa" };
            // Both rooms list "Mapa" for the lobby. Joining PLAYA1 with 2 players (Beto and Juan)
            // shows that the Bosque room was passed over.
            PhotonNetwork.AddPlayer("Ana", "BOSQUE1", new RoomOptions { MaxPlayers = 15, CustomRoomProperties = new ExitGames.Client.Photon.Hashtable { { "Mapa", "Bosque" } }, CustomRoomPropertiesForLobby = lobby }, "1");
            PhotonNetwork.AddPlayer("Beto", "PLAYA1", new RoomOptions { MaxPlayers = 15, CustomRoomProperties = new ExitGames.Client.Photon.Hashtable { { "Mapa", "Playa" } }, CustomRoomPropertiesForLobby = lobby }, "1");
            var m = Spawned("Playa");
            Assert.Equal("PLAYA1", PhotonNetwork.room.Name);
            Assert.Equal(2, PhotonNetwork.room.PlayerCount);
        }

        [Fact]
        public void AFailedJoinToAFriendsRoomShowsTheErrorAndOpensARoom()
        {
            LogIn("Juan");
            // IrRoom names a room that does not exist.
            PlayerPrefs.SetString("IrRoom", "GONE");
            var m = Spawned("Playa");
            Assert.True(m.ErrorAmigo.activeSelf);
            Assert.NotEqual("GONE", PhotonNetwork.room.Name);
            Assert.Equal("", PlayerPrefs.GetString("IrRoom"));
        }

        [Fact]
        public void APrivateSceneJoinsOrCreatesTheNamedRoom()
        {
            LogIn("Juan");
            PlayerPrefs.SetString("SalaPrivadaNombre", "casa-de-ana");
            var m = Spawned("Private Room");
            Assert.Equal("casa-de-ana", PhotonNetwork.room.Name);
            Assert.Equal(25, PhotonNetwork.room.MaxPlayers);
        }

        [Fact]
        public void ADisconnectShowsItsWindowAndReloguearReloadsTheMap()
        {
            LogIn("Juan");
            var m = Spawned("Playa");
            PhotonNetwork.Disconnect();
            // One frame lets the disconnect reach the spawner.
            Host.Frame();
            Assert.True(m.Desconectado.activeSelf);
            var old = m.Spawner;
            m.Spawner.ReloguearEscena();
            // ReloguearEscena reloads the scene, so the layout refills m with a new spawner, and
            // the wait compares against the old one.
            Assert.True(Host.RunUntil(() => m.Spawner != old && m.Spawner.EsteJugador != null));
            Assert.True(PhotonNetwork.inRoom);
            Assert.False(m.Desconectado.activeSelf);
        }

        [Fact]
        public void CargarAccesorioWearsAndSavesTheItemAndMinusOneTakesAllOffEvenWithoutABackAnchor()
        {
            LogIn("Juan");
            var m = Spawned("Playa");
            // Only item 0 is updated, so the panel built next leaves button 1 not interactable.
            GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosAccesorios(0, true);
            var panel = Lay<AccesoriosSystem>(a => { Host.Set(a, "Padre", m.Spawner); a.Botones = new List<Button> { Part<Button>("b0"), Part<Button>("b1") }; });
            Host.Frame();
            Assert.False(panel.Botones[1].interactable);
            var head = m.Spawner.EsteJugador.transform.Find("x1/head");
            var hand = m.Spawner.EsteJugador.transform.Find("x3/hand");
            // Index 0 is the head hat and index 1 is the right-hand hat, so each anchor gets one
            // child.
            panel.CargarAccesorio(0);
            panel.CargarAccesorio(1);
            Host.Frame();
            Assert.Equal(1, head.childCount);
            Assert.Equal(1, hand.childCount);
            Assert.Equal("1", PlayerPrefs.GetString("RightHand"));
            // The prefab has only head and hand anchors, so -1 must clear them without a back
            // anchor.
            panel.CargarAccesorio(-1);
            Host.Frame();
            Assert.Equal(0, head.childCount + hand.childCount);
            Assert.Equal("", PlayerPrefs.GetString("Cabeza"));
        }

    }
}
