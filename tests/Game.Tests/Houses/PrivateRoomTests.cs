/*
 * Drives the private-room screens against Photon. IrSalaPrivada needs a name before it loads
 * "Private Room". SalaPrivada lists rooms as botonSala rows under "RutaMap", joins a row's room,
 * or creates one from "NombreSalaInput". The list and create tests call Browser first, because it
 * connects to the lobby and lays the screen with its row prefab. Cargando is the loading panel
 * that join and create show and that a failure hides again.
 */
using Game.Tests.Clans;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Houses
{
    // J112: the private-room button; SalaPrivada's room list (botonSala rows), join and create.
    public class PrivateRoomTests : WebSaveTest
    {
        /// <summary>
        /// The screen under test, set by Browser.
        /// </summary>
        SalaPrivada sala;
        GameObject Cargando => Host.Get<GameObject>(sala, "Cargando");

        /// <summary>In the lobby, the private-room screen with its row template.</summary>
        void Browser()
        {
            PhotonNetwork.ConnectUsingSettings("1");
            // RunUntil returns false if the lobby is never reached, which fails the test before
            // the screen is laid.
            Assert.True(Host.RunUntil(() => PhotonNetwork.connectionStateDetailed == ClientState.JoinedLobby));
            // The row template is a prefab with its own UI fields wired, so each listed row has
            // its name and player-count texts.
            var fila = Host.MakePrefab(() => Wire(new GameObject("Sala").AddComponent<botonSala>()).gameObject);
            sala = Lay<SalaPrivada>(s => { Host.Set(s, "BotonMap", fila); Wire(s); });
            // The panel starts hidden so each test can see join or create switch it on.
            Cargando.SetActive(false);
        }
        botonSala Row(int i) => Host.Get<Transform>(sala, "RutaMap").GetChild(i).GetComponent<botonSala>();
        void Create(string name)
        {
            Host.Get<InputField>(sala, "NombreSalaInput").text = name;
            sala.CrearMapa();
        }

        [Fact]
        public void ThePrivateRoomButtonNeedsAName()
        {
            var ir = Lay<IrSalaPrivada>(c => Wire(c));
            ir.Seleccionar();
            Host.Frame();
            Assert.Equal("Insert Name Room", Shown(ir, "Error"));
            Host.Get<InputField>(ir, "NombreInput").text = "fiesta";
            ir.Seleccionar();
            Host.Frame();
            Assert.Equal(("Private Room", "fiesta"), (SceneManager.GetActiveScene().name, PlayerPrefs.GetString("SalaPrivadaNombre")));
        }

        [Fact]
        public void TheListShowsThe16PlayerRooms_ARowJoinsItsRoom()
        {
            Browser();
            // Only rooms with 16 max players are listed, so the 25-player "Mapa25" must not get a
            // row.
            PhotonNetwork.AddPlayer("x", "Sala16", new RoomOptions { MaxPlayers = 16 });
            PhotonNetwork.AddPlayer("y", "Mapa25", new RoomOptions { MaxPlayers = 25 });
            sala.ListadoRoomPrivadas();
            Assert.Equal(1, Host.Get<Transform>(sala, "RutaMap").childCount);
            // The player count reads current/max; one player in a 16-slot room shows "1/16".
            Assert.Equal(("Sala16", "1/16"), (Shown(Row(0), "NombreTx"), Shown(Row(0), "JugadoresTx")));
            Row(0).Seleccionar();
            Assert.True(Cargando.activeSelf);
            Host.Frames(3);
            // Joining adds the own player to the one already there, giving 2.
            Assert.Equal(2, PhotonNetwork.room.PlayerCount);
            Assert.Equal("SchoolSceneDay", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void CreateOpensA16PlayerRoomAndLoadsItsScene()
        {
            Browser();
            // An empty name creates no room.
            Create("");
            Host.Frames(3);
            Assert.False(PhotonNetwork.inRoom);
            Create("mia");
            Assert.True(Cargando.activeSelf);
            Host.Frames(3);
            // Created rooms are capped at 16 players and carry "Privada" in custom property "NM".
            Assert.Equal(("mia", 16, "Privada"), (PhotonNetwork.room.Name, (int)PhotonNetwork.room.MaxPlayers, PhotonNetwork.room.CustomProperties["NM"]));
            Assert.Equal("SchoolSceneDay", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void AFailedJoinOrCreateHidesTheLoadingPanel()
        {
            Browser();
            // Sixteen players fill the 16-slot room, so joining it from the row fails.
            for (int i = 0; i < 16; i++) PhotonNetwork.AddPlayer("p" + i, "Llena", new RoomOptions { MaxPlayers = 16 });
            sala.ListadoRoomPrivadas();
            Row(0).Seleccionar();
            Host.Frames(3);
            Assert.False(Cargando.activeSelf);
            // Creating a room whose name is taken also fails: the panel goes on, then off.
            Create("Llena");
            Assert.True(Cargando.activeSelf);
            Host.Frames(3);
            Assert.False(Cargando.activeSelf);
            Assert.False(PhotonNetwork.inRoom);
        }
    }
}
