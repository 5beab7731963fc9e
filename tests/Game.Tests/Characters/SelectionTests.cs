/*
 * Checks how a character model is chosen and placed. Intanciador puts the model named by the
 * "Personaje" pref under Ruta on a spawned player and swaps it on the cn RPC. SelectorPersonajes
 * steps through normal and legendary characters, skipping removed ones and showing whether each is
 * unlocked. The in-game switcher and change button save the pick and reload the lobby. Each model
 * carries a child named after it, so paths under Ruta reveal which model was placed.
 */
using System.Collections.Generic;
using System.Linq;
using Game.Tests.World;
using UnityEngine;
using Xunit;

namespace Game.Tests.Characters
{
    public class SelectionTests : WorldTest
    {
        /// <summary>
        /// The "&lt;name&gt; mesh" child lets a path such as "Leo/l1 mesh" show both the chosen
        /// model and the name it was given.
        /// </summary>
        static GameObject Model(string name)
        {
            var go = new GameObject(name);
            new GameObject(name + " mesh").transform.SetParent(go.transform);
            return go;
        }

        [Fact] // J82: the "Personaje" pref puts that model under Ruta on the player, in the player's layer
        public void ChosenModelIsPutOnThePlayer()
        {
            // Layer 9 is named so the placed model's layer can be checked; the name is cleared at
            // the end of the test.
            LayerMask.SetLayerName(9, "Personaje");
            // With "1-1", the model that is placed is l1, the second entry of PersonajesLegen.
            PlayerPrefs.SetString("Personaje", "1-1");
            PhotonNetwork.playerName = "Leo";
            Host.RegisterResource("Player", Host.MakePrefab(() =>
            {
                var go = new GameObject("Player", typeof(PhotonView));
                var ruta = new GameObject("Ruta").transform;
                ruta.SetParent(go.transform);
                // A leftover child under Ruta; finding a child count of 1 afterwards shows it was
                // replaced, not added to.
                new GameObject("old").transform.SetParent(ruta);
                var i = go.AddComponent<Intanciador>();
                Host.Set(i, "PV", go.GetComponent<PhotonView>());
                Host.Set(i, "Ruta", ruta);
                Host.Set(i, "PersonajesNorma", new List<GameObject> { Model("n0") });
                Host.Set(i, "PersonajesLegen", new List<GameObject> { Model("l0"), Model("l1") });
                return go;
            }));
            EnterNewRoom();
            var player = PhotonNetwork.Instantiate("Player", Vector3.zero, Quaternion.identity, 0);
            Host.Frames(3);

            var ruta = player.transform.Find("Ruta");
            Assert.Equal(1, ruta.childCount);
            // The placed model is renamed to the player's name.
            Assert.Equal("Leo", ruta.GetChild(0).name);
            Assert.NotNull(ruta.Find("Leo/l1 mesh"));
            Assert.Equal(9, ruta.Find("Leo/l1 mesh").gameObject.layer);

            // cn with 1 keeps l1, and cn with 0 swaps in n0, with still only one child under Ruta.
            player.GetComponent<PhotonView>().RPC("cn", PhotonTargets.All, 1);
            Host.Frame();
            Assert.NotNull(ruta.Find("Leo/l1 mesh"));
            player.GetComponent<PhotonView>().RPC("cn", PhotonTargets.All, 0);
            Host.Frame();
            Assert.NotNull(ruta.Find("Leo/n0 mesh"));
            Assert.Equal(1, ruta.childCount);
            LayerMask.SetLayerName(9, null);
        }

        // A character prefab as the selection screen lists it: the model is child 1 / child 0 and carries the head look.
        static GameObject Character(string name) => Host.MakePrefab(() =>
        {
            // The Camera is child 0 and Body is child 1; the model under Body carries the
            // head-look component the preview disables.
            var go = new GameObject(name);
            new GameObject("Camera").transform.SetParent(go.transform);
            var body = new GameObject("Body").transform;
            body.SetParent(go.transform);
            new GameObject(name + " model", typeof(bl_HeatLookMecanim)).transform.SetParent(body);
            return go;
        });

        /// <summary>
        /// Advances a frame, asserts a single preview with its head look disabled, and returns the
        /// model name without " model(Clone)" plus "locked" or "unlocked" from BotonDesbloqueado.
        /// </summary>
        static string Preview(SelectorPersonajes s)
        {
            Host.Frame();
            Assert.Equal(1, s.Ruta.childCount);
            Assert.False(s.Ruta.GetChild(0).GetComponent<bl_HeatLookMecanim>().enabled);
            return s.Ruta.GetChild(0).name.Replace(" model(Clone)", "") + (s.BotonDesbloqueado.activeSelf ? " unlocked" : " locked");
        }

        [Fact] // J82: the carousel of normal and legendary characters, their unlocked state, and the choice taken to the lobby
        public void CarouselShowsCharactersAndTheChoiceGoesToTheLobby()
        {
            // The saved list {false, true} shows up as l0 locked and l1 unlocked in the previews
            // below.
            var guardado = Lay<SistemaGuardado>(g => g.MisDatos.Personajes = new List<bool> { false, true });
            var normal = new[] { "n0", "n1", "n2", "n3" }.Select(n => new PersonajeSelector { Jugador = Character(n), Numero = n.Substring(1) }).ToList();
            // n1 and n3 are skipped, so stepping forward from n0 lands on n2 and then stays on n2.
            normal[1].Eliminado = normal[3].Eliminado = true;
            normal[2].Desbloqueado = false;
            // Legendary entries get Numero "10" and "11".
            var legend = new[] { "l0", "l1" }.Select(n => new PersonajeSelector { Jugador = Character(n), Numero = "1" + n.Substring(1) }).ToList();
            var s = Lay<SelectorPersonajes>(x =>
            {
                x.Ruta = new GameObject("Ruta").transform;
                x.BotonDesbloqueado = new GameObject("Unlocked");
                Host.Set(x, "PadreGuardado", guardado);
                Host.Set(x, "Jugadores", normal);
                Host.Set(x, "JugadoresL", legend);
            });

            Assert.Equal("n0 unlocked", Preview(s));
            s.SiguienteNormal();
            Assert.Equal("n2 locked", Preview(s));
            s.SiguienteNormal();
            Assert.Equal("n2 locked", Preview(s));
            s.AtrasNormal();
            Assert.Equal("n0 unlocked", Preview(s));
            s.IniciarLegendario();
            Assert.Equal("l0 locked", Preview(s));
            s.SiguienteLegendario();
            Assert.Equal("l1 unlocked", Preview(s));

            Lobby.Selecting(s.Seleccionar, "1-11");
        }

        [Fact] // J82: a pick in the game's switcher or a change button saves the character and reloads the scene with it
        public void InGamePickReloadsTheSceneWithTheCharacter()
        {
            Host.Scenes.Add("lobby");
            // The lobby is loaded before the counter is attached, so loads counts only the reloads
            // caused by the two picks.
            Host.LoadScene("lobby");
            Host.Frame();
            int loads = 0;
            Host.SceneLoaded += n => loads += n == "lobby" ? 1 : 0;
            Lay<SistemaGuardado>(null, "CHAT");
            var panel = Lay<SelectorPersonajeInterno>(p => Host.Set(p, "listadoBoton", new UnityEngine.UI.Button[0]));
            Host.Frame();
            panel.RecibirString("1-5");
            Host.Frame();
            Assert.Equal("1-5", PlayerPrefs.GetString("Personaje"));
            // Unity's overloaded == reports the panel as destroyed after the pick.
            Assert.True(panel == null);
            Lay<CambiarPersonaje>(c => Host.Set(c, "Personaje", "0-7")).Accion();
            Host.Frame();
            Assert.Equal("0-7", PlayerPrefs.GetString("Personaje"));
            // One reload for each pick, with no exception logged along the way.
            Assert.Equal(2, loads);
            Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
        }
    }
}
