/*
 * Exercises the house scene through the save server. Each test lays a uBuildManager kit with two
 * piece prefabs and two floors, plus a SalvarCargarCasa saver, then lets a few frames pass so
 * loading runs before checking which pieces exist. Records are seeded with Store and read back
 * with Stored. They live under the user "ana" set in the constructor, or under a friend's or a
 * clan's key, so each test shows which key a house is read from and which it is written to.
 */
using System.Collections.Generic;
using System.Linq;
using Game.Tests.Clans;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Houses
{
    // J110 the house saver; J111 the buttons that visit a friend's house or one's own.
    public class HouseTests : WebSaveTest
    {
        /// <summary>
        /// The two piece prefabs, "Pared" at index 0 and "Puerta" at index 1, are shared by every
        /// layout here. LayHouse hands them to the kit in this order.
        /// </summary>
        readonly GameObject[] m_piezas;

        public HouseTests()
        {
            // The own user for every test here is "ana"; IrMiCasa later copies it into both room
            // keys.
            PlayerPrefs.SetString("Username", "ana");
            m_piezas = new[] { "Pared", "Puerta" }.Select(n => Host.MakePrefab(() => new GameObject(n, typeof(PieceTrigger)))).ToArray();
        }

        /// <summary>The house scene: the saver with the building kit on "uBuildManager", two piece types, two floors.</summary>
        void LayHouse(bool amigo = false, bool clan = false, string url = Url)
        {
            // The object is named "uBuildManager" because Floor finds it by that name, including
            // after a scene reload.
            var go = new GameObject("uBuildManager");
            var kit = go.AddComponent<uBuildManager>();
            kit.pieces = m_piezas.Select(p => new uBuildManager.Piece { prefab = p }).ToArray();
            go.AddComponent<Layers>().layers = new List<Layers.Layer> { new Layers.Layer { name = "Piso 1" }, new Layers.Layer { name = "Piso 2" } };
            var casa = go.AddComponent<SalvarCargarCasa>();
            (casa.url, casa.CargarPorUsuario, casa.EsClan) = (url, amigo, clan);
            // Private fields are filled through Host.Set inside the builder, so they are set
            // before the saver's Awake runs.
            Host.Set(casa, "managerScript", kit);
            Host.Set(casa, "GuardandoCasa", new GameObject("Guardando"));
        }
        SalvarCargarCasa House(bool amigo = false, bool clan = false, string url = Url)
        {
            Host.Lay(() => LayHouse(amigo, clan, url));
            // Five frames give the saver's download and piece spawning time to finish before the
            // scene is inspected.
            Host.Frames(5);
            return Object.FindObjectOfType<SalvarCargarCasa>();
        }
        /// <summary>
        /// Pieces are sorted by PieceTrigger.type, so index 0 is the type-0 piece and index 1 the
        /// type-1 piece whatever the find order.
        /// </summary>
        static GameObject[] Pieces => GameObject.FindGameObjectsWithTag("Piece").OrderBy(p => p.GetComponent<PieceTrigger>().type).ToArray();
        /// <summary>
        /// Floors are numbered from 1, so Floor(2) is layers[1], "Piso 2".
        /// </summary>
        static Layers.Layer Floor(int n) => GameObject.Find("uBuildManager").GetComponent<Layers>().layers[n - 1];
        /// <summary>
        /// Builds a record holding one piece at (1,1,1), with Type and Layer kept as strings; for
        /// example, Casa(1,1) gives Type "1" and Layer "1".
        /// </summary>
        static CasaSave Casa(int type, int layer) =>
            new CasaSave { MisObjetos = { new ObjetoCreacion { Type = type.ToString(), Layer = layer.ToString(), Posicion = Vector3.one } } };

        [Fact]
        public void ANewHouseIsEmptyInBuildMode_SavedPiecesComeBackOnTheirFloors_ExitGoesToTheLobby()
        {
            var casa = House();
            Assert.Empty(Pieces);
            Assert.True(casa.GetComponent<uBuildManager>().buildMode);
            var pared = Object.Instantiate(m_piezas[0], new Vector3(1, 0, 2), Quaternion.Euler(0, 90, 0));
            var puerta = Object.Instantiate(m_piezas[1], new Vector3(0, 3, 0), Quaternion.identity);
            puerta.GetComponent<PieceTrigger>().type = 1;
            puerta.GetComponent<PieceTrigger>().layer = 2;
            Floor(2).layerPieces.Add(puerta);
            // The saver finds pieces by the "Piece" tag. The door is also made inactive, so the
            // reload shows that inactive pieces are saved too.
            pared.tag = puerta.tag = "Piece";
            puerta.SetActive(false);
            casa.save();
            // "GuardandoCasa" is on while the upload runs and off again after three frames.
            var guardando = Host.Get<GameObject>(casa, "GuardandoCasa");
            Assert.True(guardando.activeSelf);
            Host.Frames(3);
            Assert.False(guardando.activeSelf);
            // The stored record lists the floors by name, in kit order.
            Assert.Equal(new[] { "Piso 1", "Piso 2" }, Stored<CasaSave>("ana", "Casa").Layers);

            // Reloading "Casa" rebuilds the scene with the default layout, so the pieces found
            // afterwards are the ones spawned from the saved record.
            Host.SceneLayouts["Casa"] = () => LayHouse();
            Host.LoadScene("Casa");
            Host.Frames(5);
            var piezas = Pieces;
            Assert.Equal(2, piezas.Length);
            Assert.Equal(new Vector3(1, 0, 2), piezas[0].transform.position);
            Assert.Equal(90f, piezas[0].transform.eulerAngles.y, 3);
            Assert.Equal(2, piezas[1].GetComponent<PieceTrigger>().layer);
            // The loaded door is put in the floor-2 list itself, not only tagged with layer 2.
            Assert.Same(piezas[1], Floor(2).layerPieces.Single());
            Object.FindObjectOfType<SalvarCargarCasa>().Salir();
            Host.Frame();
            Assert.Equal("lobby", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void TheClansHouseIsLoadedAndSavedUnderTheClansKey()
        {
            PlayerPrefs.SetString("NombreGremio", "Lobos");
            // With EsClan set, the saver reads and writes under a key built from the guild name
            // kept in "NombreGremio". The record is seeded under that key, not under "ana".
            Store("Lobos128jf1v182", "Casa", Casa(1, 1));
            var casa = House(clan: true);
            Assert.Same(Pieces.Single(), Floor(1).layerPieces.Single());
            casa.save();
            Host.Frames(3);
            // The saved clan record names the saving user, "ana", as its creator.
            Assert.Equal("ana", Stored<CasaSave>("Lobos128jf1v182", "Casa").Creador);
        }

        [Fact]
        public void AfterANetworkErrorTheRetryWaitsAndLoadsTheSameHouse()
        {
            PlayerPrefs.SetString("NombreGremio", "Lobos");
            // "AmigoCasa" points at a friend, but with the clan flag the clan's house (piece type
            // 1) must load, not beto's (type 0).
            PlayerPrefs.SetString("AmigoCasa", "beto");
            Store("beto", "Casa", Casa(0, 0));
            Store("Lobos128jf1v182", "Casa", Casa(1, 0));
            // An empty url makes the first download fail, and Host.Log gets exactly one "Error:
            // Load Failed".
            var casa = House(clan: true, url: "");
            Assert.Empty(Pieces);
            Assert.Single(Host.Log, l => l == "Error: Load Failed");
            casa.url = Url;
            // Five frames of one second each cover the retry wait. Pointing url back at the server
            // lets that retry succeed.
            Host.Frames(5, 1f);
            Assert.Equal(1, Pieces.Single().GetComponent<PieceTrigger>().type);
        }

        [Fact]
        public void VisitingAFriendsHouseNeedsItsName_MyHouseIsMine()
        {
            Store("beto", "Casa", Casa(1, 0));
            // Visiting a friend lays the house with CargarPorUsuario set, so the saver loads the
            // named friend's record.
            Host.SceneLayouts["IrCasaAmigo"] = () => LayHouse(amigo: true);
            // Wire gives the button its InputField, error text and other UI parts.
            var ir = Lay<IrCasaAmigo>(c => Wire(c));
            ir.Seleccionar();
            Host.Frame();
            // With an empty name, the button shows the error and stays in the current scene.
            Assert.Equal("Insert Name Room", Shown(ir, "Error"));
            Assert.NotEqual("IrCasaAmigo", SceneManager.GetActiveScene().name);
            Host.Get<InputField>(ir, "NombreInput").text = "beto";
            ir.Seleccionar();
            Host.Frames(5);
            Assert.Equal("IrCasaAmigo", SceneManager.GetActiveScene().name);
            // The typed name is stored as "SalaPrivadaNombre", and beto's one-piece house loads.
            Assert.Equal("beto", PlayerPrefs.GetString("SalaPrivadaNombre"));
            Assert.Single(Pieces);
            // IrMiCasa resets both keys to the own user "ana". No house is stored for ana, so no
            // pieces appear.
            Lay<IrMiCasa>().Seleccionar();
            Host.Frames(5);
            Assert.Equal(("ana", "ana"), (PlayerPrefs.GetString("SalaPrivadaNombre"), PlayerPrefs.GetString("AmigoCasa")));
            Assert.Empty(Pieces);
        }
    }
}
