/*
 * Tests the launcher's matchmaking and the falling-floor round. Scenes are laid out as factories
 * registered by name, and the tests load them through the host. Each round test saves default
 * data, sets the username and loads the launcher. It then adds a second player through the
 * PhotonNetwork helpers and runs frames until a condition holds. The assertions follow a round
 * from waiting alone, through play where floor cubes vanish, to the winner text and the coin
 * reward in the save data. It ends with a fresh round or a return to the lobby.
 */
using Juego1;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.MiniGame
{
    // J100 matchmaking, J101 the falling-floor round.
    public class MiniGameTests : World.WorldTest
    {
        /// <summary>
        /// These are the floor tints given to the game manager, and the room property CM picks
        /// which one a floor's second cube must show.
        /// </summary>
        static readonly Color[] Colores = { Color.green, Color.yellow };
        /// <summary>
        /// This save object is filled by EnterTheGame and read after a round to check the coin
        /// total.
        /// </summary>
        SistemaGuardado chat;
        /// <summary>
        /// It is looked up again on each access, so it finds the winner text of whichever Game
        /// scene is loaded at that moment.
        /// </summary>
        static Text Ganador => GameObject.Find("Text Ganador").GetComponent<Text>();
        /// <summary>
        /// Reads the private coin text of the current GameManager instance, which changes when a
        /// new round builds a new manager.
        /// </summary>
        static Text Monedas => Host.Get<Text>(GameManager.Instance, "TextoMonedas");

        /// <summary>
        /// Registering this layout lets LoadScene build the launcher as one object carrying the
        /// Network component.
        /// </summary>
        static void LayLauncher() => Host.SceneLayouts["Launcher"] = () => new GameObject("Network").AddComponent<Network>();

        /// <summary>Scene "Game" as the program holds it: camera, UI, buttons, the level, the round manager with two
        /// floor maps (Resources prefabs whose texel (0,0) is opaque black, the rest clear) and the runner prefab.</summary>
        static void LayGame()
        {
            // Names layers 8 and 9 so that lookups of Cube and Personaje by name resolve to them;
            // the cube prefab below sits on layer 8.
            LayerMask.SetLayerName(8, "Cube"); LayerMask.SetLayerName(9, "Personaje");
            var cubo = Host.MakePrefab(() =>
            {
                var c = new GameObject("Cubo", typeof(MeshRenderer), typeof(BoxCollider), typeof(Cubo)) { layer = 8 };
                // Each cube gets a material so that the renderer material read by Tinte has a
                // colour to compare.
                c.GetComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
                return c;
            });
            GameObject Piso(string name, int w)
            {
                // The map is w by 4 texels, and the round test expects width times 4 cubes per
                // floor: 4 for PisoA and 8 for PisoB.
                var tex = new Texture2D(w, 4);
                tex.ReadPixels(new Rect(0, 0, 1, 1), 0, 0);
                var p = Prefab(name, typeof(PhotonView));
                return Host.MakePrefab(() => { var c = p.AddComponent<CreadorMapa>(); c.mapa = tex; c.cubo = cubo; c.scaleX = c.scaleZ = 8; return p; });
            }
            // There are two floor prefabs of different widths, and the room properties P0 and P1
            // index into this array.
            var pisos = new[] { Piso("PisoA", 1), Piso("PisoB", 2) };
            var jugador = Prefab("Jugador", typeof(PhotonView), typeof(Rigidbody), typeof(BoxCollider), typeof(Animator));
            jugador.tag = "Player";
            Host.MakePrefab(() => { jugador.AddComponent<Jugador>().anim = jugador.GetComponent<Animator>(); return jugador; });
            Host.SceneLayouts["Game"] = () =>
            {
                new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
                new GameObject("Esperando"); new GameObject("Nivel");
                Part<Text>("Text Ganador").enabled = false;
                Part<Boton>("Saltar"); Part<Boton>("Rotar");
                var gm = Part<GameManager>("GameManager");
                gm.gameObject.AddComponent<PhotonView>();
                // Two floors 10 apart match the floor objects P0 and P1 that the round test finds
                // under Nivel.
                gm.mapas = pisos; gm.coloresMapa = Colores; gm.nPisos = 2; gm.separacionPisos = 10; gm.jugadorPrefab = jugador;
                // Contador, VentanaMonedas and TextoMonedas are private fields, so they are set by
                // reflection.
                Host.Set(gm, "Contador", Part<Text>("Contador"));
                Host.Set(gm, "VentanaMonedas", new GameObject("Monedas"));
                Host.Set(gm, "TextoMonedas", Part<Text>("Texto monedas"));
            };
        }

        /// <summary>The player "Luis" (500 coins) goes from the launcher into the game, alone in a new room.</summary>
        void EnterTheGame()
        {
            // The save object is kept under DontDestroyOnLoad, so it outlives the launcher-to-game
            // loads and carries the coin total across them.
            Host.Lay(() => { var go = new GameObject("CHAT"); Object.DontDestroyOnLoad(go); chat = Menu2.AddGuardado(go); });
            // The default data starts at 500 coins, which is why the tests expect 515 after a loss
            // and 575 after a win.
            chat.SaveDefault();
            PlayerPrefs.SetString("Username", "Luis");
            LayLauncher(); LayGame();
            Host.LoadScene("Launcher");
            // The local runner takes the username as its name, so its appearance shows that the
            // game scene is running with the player spawned.
            Assert.True(Host.RunUntil(() => GameObject.Find("Luis") != null));
            Host.Frame();
        }

        /// <summary>Ana joins the room and her runner appears on the top floor.</summary>
        static GameObject AnaJoins()
        {
            var ana = PhotonNetwork.AddPlayer("Ana");
            // The runner is created as owned by the new player and placed at height 15, which the
            // summary places on the top floor.
            return PhotonNetwork.InstantiateAs(ana, "Jugador", new Vector3(0, 15, -10), Quaternion.identity);
        }

        /// <summary>
        /// Reads the colour of the cube renderer's own material instance.
        /// </summary>
        static Color Tinte(Transform cubo) => cubo.GetComponent<Renderer>().material.color;

        [Fact] // J100
        public void TheLauncherCreatesARoomForSixWhenNoneIsOpenAndLoadsTheGame()
        {
            LayLauncher();
            Host.LoadScene("Launcher");
            // With no room open, the launcher creates a room for six players, becomes master
            // client, sets the player property NJ and loads Game.
            Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Game"));
            Assert.Equal(6, PhotonNetwork.room.MaxPlayers);
            Assert.True(PhotonNetwork.isMasterClient);
            Assert.Equal(true, PhotonNetwork.player.CustomProperties["NJ"]);
        }

        [Fact]
        public void TheLauncherJoinsAnOpenRoomOfItsVersionNotAWorldRoom()
        {
            // The fifteen-place room with version "1" is passed over; only the six-place room with
            // version "1.0" is joined, so the room holds two players.
            PhotonNetwork.AddPlayer("Beto", "Mundo", new RoomOptions { MaxPlayers = 15 }, "1"); // the world's "Version"
            PhotonNetwork.AddPlayer("Ana", "Sala de Ana", new RoomOptions { MaxPlayers = 6 }, "1.0");
            LayLauncher();
            Host.LoadScene("Launcher");
            Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Game"));
            Assert.Equal("Sala de Ana", PhotonNetwork.room.Name);
            Assert.Equal(2, PhotonNetwork.room.PlayerCount);
        }

        [Fact] // J101
        public void ARoundIsPlayedOnTheMapFloorsAndStartsAgain()
        {
            EnterTheGame();
            var gm = GameManager.Instance;
            var props = PhotonNetwork.room.CustomProperties;
            // Floor Pi is built from the map that room property Pi indexes. It has one cube per
            // texel: child 0 is the black texel (0,0), and child 1 carries the colour CM picks.
            for (int i = 0; i < 2; i++)
            {
                var piso = GameObject.Find("Nivel").transform.Find("P" + i);
                Assert.Equal(gm.mapas[(int)props["P" + i]].GetComponent<CreadorMapa>().mapa.width * 4, piso.childCount);
                Assert.Equal(Color.black, Tinte(piso.GetChild(0)));
                Assert.Equal(Colores[(int)props["CM"]], Tinte(piso.GetChild(1)));
            }
            Host.Frames(450); // alone for 7.5 s; a runner takes cubes only after 7 s
            Assert.True(GameObject.Find("Esperando").activeSelf);
            Assert.False(gm.jugar);
            // The cube count is taken before play, so a lower count later shows that a runner
            // removed cubes.
            int cubos = Object.FindObjectsOfType<Cubo>().Length;

            AnaJoins();
            // The second player's arrival starts the round, with the countdown showing 6.
            Assert.True(Host.RunUntil(() => gm.jugar));
            Assert.Equal("6", Host.Get<Text>(gm, "Contador").text);
            // The local runner is the one that falls out, so the other player wins and the local
            // player gets 15 coins and no Halloween point.
            Assert.True(Host.RunUntil(() => GameObject.Find("Luis") == null));
            Assert.True(Object.FindObjectsOfType<Cubo>().Length < cubos);
            Assert.True(Host.RunUntil(() => Ganador.enabled));
            Assert.Equal("Gana: Ana", Ganador.text);
            Assert.Equal("+15", Monedas.text);
            Assert.Equal(515, chat.MisDatos.Coins[0]);
            Assert.Equal(0, PlayerPrefs.GetInt("SkinHalloween"));

            // A different GameManager that is playing marks the next round; leaving then loads the
            // lobby scene and quits the room.
            Assert.True(Host.RunUntil(() => GameManager.Instance != gm && GameManager.Instance.jugar));
            GameManager.Instance.LeaveRoom();
            Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "lobby"));
            Assert.False(PhotonNetwork.inRoom);
        }

        [Fact]
        public void TheLastOneStandingGets75CoinsAndAHalloweenPoint()
        {
            EnterTheGame();
            var suyo = AnaJoins();
            Assert.True(Host.RunUntil(() => GameManager.Instance.jugar));
            // Destroying the other runner leaves the local runner as last standing, which gives 75
            // coins (575 in total) and SkinHalloween set to 1.
            Object.Destroy(suyo);
            Assert.True(Host.RunUntil(() => Ganador.enabled));
            Assert.Equal("Gana: Luis", Ganador.text);
            Assert.Equal("+75", Monedas.text);
            Assert.Equal(575, chat.MisDatos.Coins[0]);
            Assert.Equal(1, PlayerPrefs.GetInt("SkinHalloween"));
        }

        [Fact]
        public void TheFinishPutsOutOnlyTheOwnRunnerAndWithNoneLeftItIsADraw()
        {
            EnterTheGame();
            var suyo = AnaJoins();
            Assert.True(Host.RunUntil(() => GameManager.Instance.jugar));
            var fin = new GameObject("Fin", typeof(BoxCollider)) { tag = "Fin" }.GetComponent<Collider>();
            // The Fin trigger sent to the other player's runner leaves the round running, so a
            // finish only acts on the local runner.
            suyo.SendMessage("OnTriggerEnter", fin);
            Assert.True(GameManager.Instance.jugar);
            // The local runner is removed by the finish, and the other runner is destroyed, so no
            // runner is left.
            GameObject.Find("Luis").SendMessage("OnTriggerEnter", fin);
            Object.Destroy(suyo);
            Host.Frame();
            Assert.Null(GameObject.Find("Luis"));
            var camara = GameObject.FindWithTag("MainCamera").transform;
            var antes = camara.position;
            // After the local runner is gone, the camera keeps moving each frame while its
            // distance from the origin stays the same.
            Host.Frame();
            Assert.NotEqual(antes, camara.position);
            Assert.Equal(antes.magnitude, camara.position.magnitude, 3);
            Assert.True(Host.RunUntil(() => Ganador.enabled));
            // With no runner left, the winner text reads DRAW and the reward is 15 coins.
            Assert.Equal("Gana: DRAW", Ganador.text);
            Assert.Equal("+15", Monedas.text);
        }

        [Fact]
        public void TheButtonsMakeTheRunnerJumpAndTheRotateFingerTurnItAfterTheJumpFingerIsLifted()
        {
            EnterTheGame();
            Host.Frames(450);
            AnaJoins();
            var yo = GameObject.Find("Luis").GetComponent<Rigidbody>();
            Boton saltar = GameObject.Find("Saltar").GetComponent<Boton>(), rotar = GameObject.Find("Rotar").GetComponent<Boton>();
            var dedo = new PointerEventData();
            // The buttons read the host's touch list; a single touch on the jump button lifts the
            // runner above a vertical speed of 5.
            Host.Input.Touches.Add(new Touch());
            saltar.OnPointerDown(dedo);
            Assert.True(Host.RunUntil(() => yo.velocity.y > 5));
            // A second touch with a horizontal delta of 9 lands on the rotate button. Once the
            // jump finger is lifted and its touch removed, only the rotate touch remains, and one
            // frame turns the runner to 90 degrees about y.
            Host.Input.Touches.Add(new Touch { deltaPosition = new Vector2(9, 0) });
            rotar.OnPointerDown(dedo);
            saltar.OnPointerUp(dedo);
            Host.Input.Touches.RemoveAt(0);
            Host.Frame();
            Assert.Equal(90, yo.rotation.eulerAngles.y, 1);
        }
    }
}
