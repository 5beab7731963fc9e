/*
 * Checks the male and female character editors (MaleConstructor, MujerConstructor) against
 * hand-built rigs where every part is an inactive child named by kind and index. Each test seeds
 * PlayerPrefs counters before the rig is laid and framed, then calls the editors' next and
 * previous methods. It reads the outcome through three helpers: Shown for active part names, Mask
 * for the body material's _AlphaTex, and EyesAre for the eye materials. The last test builds
 * networked rigs with a PhotonView, instantiates them over the network and checks that every copy
 * wears the saved parts.
 */
using System.Collections.Generic;
using System.Linq;
using Game.Tests.World;
using UnityEngine;
using Xunit;

namespace Game.Tests.Characters
{
    public class ConstructorTests : WorldTest
    {
        /// <summary>
        /// Shaders are looked up by name so the assertions can compare against the exact shader
        /// objects the editors are expected to assign.
        /// </summary>
        static readonly Shader Body = Shader.Find("Unlit/Body"), EyeShader = Shader.Find("Unlit/Eyes"), Standard = Shader.Find("Standard");

        /// <summary>
        /// A 1x1 texture whose name serves only as an identity for the assertions, such as "mask2"
        /// or "L1".
        /// </summary>
        static Texture Tex(string name) => new Texture2D(1, 1) { name = name };
        static GameObject Item(GameObject owner, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(owner.transform);
            // Parts start inactive, so whatever Shown reports was switched on by the editor
            // itself.
            go.SetActive(false);
            return go;
        }
        /// <summary>
        /// Child objects are named kind plus index; for example, Items(go, "hair", 2) gives hair0
        /// and hair1, and Shown filters on that prefix.
        /// </summary>
        static List<GameObject> Items(GameObject owner, string kind, int n) => Enumerable.Range(0, n).Select(i => Item(owner, kind + i)).ToList();
        /// <summary>
        /// Two unlocked eye sets: set 0 is L0/R0 and set 1 is L1/R1, which is the pairing EyesAre
        /// expects for a given index.
        /// </summary>
        static List<Ojos> Eyes() => Enumerable.Range(0, 2).Select(i => new Ojos { EyeL = Tex("L" + i), EyeR = Tex("R" + i), Desbloqueado = true }).ToList();
        static SkinnedMeshRenderer Renderer(GameObject owner, string name, int materials)
        {
            var r = Item(owner, name).AddComponent<SkinnedMeshRenderer>();
            // The renderer is turned back on because Item leaves every object inactive.
            r.gameObject.SetActive(true);
            // Standard-shader materials are the starting point, so finding Body or EyeShader later
            // shows the editor replaced them.
            r.sharedMaterials = Enumerable.Range(0, materials).Select(_ => new Material(Standard)).ToArray();
            return r;
        }

        // Shirt 1 is locked; each part is a child object shown only when chosen.
        static GameObject Male(bool networked)
        {
            var go = new GameObject("Male");
            var m = go.AddComponent<MaleConstructor>();
            if (networked) m.PV = go.AddComponent<PhotonView>();
            (m.UnlitShader, m.UnlitShaderEyes, m.BodyTexture) = (Body, EyeShader, Tex("body"));
            m.RutaBody = Renderer(go, "Body", 1);
            m.EyeSkinned = Renderer(go, "Eyes", 2);
            // Only shirt 1 is locked, which is why stepping forward from shirt0 lands on shirt2.
            m.Camisas = Enumerable.Range(0, 3).Select(i => new ItemCamisa { Mask = Tex("mask" + i), Item = Item(go, "shirt" + i), Desbloqueado = i != 1 }).ToList();
            m.CabellosNuevos = Items(go, "hair", 2).Select(h => new ItemCabello { Item = h, Desbloqueado = true }).ToList();
            m.EyesOjos = Eyes();
            m.PantalonesNuevos = Items(go, "pants", 2).Select(p => new ItemPantalon { Item = p, Desbloqueado = true }).ToList();
            return go;
        }

        // Lower garment 0 is a skirt, 1 trousers.
        static GameObject Mujer(bool networked)
        {
            var go = new GameObject("Mujer");
            var m = go.AddComponent<MujerConstructor>();
            if (networked) m.PV = go.AddComponent<PhotonView>();
            (m.UnlitShader, m.UnlitShaderEyes, m.BodyTexture) = (Body, EyeShader, Tex("body"));
            m.RutaBody = Renderer(go, "Body", 1);
            m.EyeSkinned = Renderer(go, "Eyes", 2);
            // Each female shirt carries two masks, one worn over the skirt and one over the
            // trousers.
            m.Camisas = Enumerable.Range(0, 2).Select(i => new ItemCamisaMujer { MaskConFalda = Tex("skirtmask" + i), MaskConPantalon = Tex("pantsmask" + i), Item = Item(go, "shirt" + i) }).ToList();
            // Only lower garment 1 has EsPantalon set.
            m.Pantalones = Enumerable.Range(0, 2).Select(i => new PantalonMujer { EsPantalon = i == 1, Item = Item(go, "lower" + i) }).ToList();
            m.Cabellos = Items(go, "hair", 2);
            m.Colas = Items(go, "tail", 2);
            m.Cuernos = Items(go, "horn", 2);
            m.TipoOjos = Items(go, "eyeshape", 2);
            m.EyesOjos = Eyes();
            return go;
        }

        /// <summary>
        /// Joins the names of active children with the given prefix, in child order; for example, a
        /// rig showing lower1 gives "lower1".
        /// </summary>
        static string Shown(GameObject go, string kind) =>
            string.Join(",", go.transform.Cast<Transform>().Where(t => t.name.StartsWith(kind) && t.gameObject.activeSelf).Select(t => t.name));
        /// <summary>
        /// Reads _AlphaTex from the first shared material of the Body renderer.
        /// </summary>
        static Texture Mask(GameObject go) => go.transform.Find("Body").GetComponent<Renderer>().sharedMaterial.GetTexture("_AlphaTex");
        // The eye materials the renderer really wears: the unlit eye shader with the chosen textures.
        static void EyesAre(GameObject go, int eyes)
        {
            var m = go.transform.Find("Eyes").GetComponent<Renderer>().sharedMaterials;
            Assert.Equal(new[] { EyeShader, EyeShader }, m.Select(x => x.shader));
            Assert.Equal(new[] { "L" + eyes, "R" + eyes }, m.Select(x => x.mainTexture.name));
        }

        [Fact] // J81: the male editor shows the saved look, steps over locked items, saves; Seleccionar goes to the lobby
        public void MaleEditorStepsUnlockedPartsAndGoesToTheLobby()
        {
            // Seeded before the rig exists, so the editor starts on eye set 1.
            PlayerPrefs.SetInt("ContadorEyes", 1);
            GameObject male = null;
            Host.Lay(() => male = Male(false));
            Host.Frame();
            var m = male.GetComponent<MaleConstructor>();
            Assert.Equal("shirt0", Shown(male, "shirt"));
            EyesAre(male, 1);
            Assert.Equal(Body, male.transform.Find("Body").GetComponent<Renderer>().sharedMaterial.shader);

            // Stepping forward from shirt0 skips locked shirt1, shows shirt2 and switches the body
            // mask to mask2.
            m.SiguienteCamisa();
            Assert.Equal("shirt2", Shown(male, "shirt"));
            Assert.Equal("mask2", Mask(male).name);
            // shirt2 is the last entry, so stepping again leaves it shown instead of wrapping
            // round.
            m.SiguienteCamisa();
            Assert.Equal("shirt2", Shown(male, "shirt"));
            m.AnteriorCamisa();
            Assert.Equal("shirt0", Shown(male, "shirt"));
            m.SiguienteCabello();
            Assert.Equal("hair1", Shown(male, "hair"));
            m.AnteriorEyes();
            EyesAre(male, 0);
            // The saved counters after the steps: shirt 0, hair 1, eyes 0 (one step back from 1).
            Assert.Equal(new[] { 0, 1, 0 }, new[] { "ContadorCamisa", "ContadorCabello", "ContadorEyes" }.Select(PlayerPrefs.GetInt));

            Lobby.Selecting(m.Seleccionar, "0-29");
        }

        [Fact] // J81: the female editor: the shirt's body mask follows the skirt or trousers
        public void FemaleShirtMaskFollowsSkirtOrTrousers()
        {
            // Shirt 1 combined with the default lower garment 0, a skirt, should give skirtmask1.
            PlayerPrefs.SetInt("ContadorCamisaMujer", 1);
            GameObject mujer = null;
            Host.Lay(() => mujer = Mujer(false));
            Host.Frame();
            var m = mujer.GetComponent<MujerConstructor>();
            Assert.Equal("skirtmask1", Mask(mujer).name);
            EyesAre(mujer, 0);
            // Moving to the trousers keeps the shirt but swaps the mask to pantsmask1.
            m.SiguientePants();
            Assert.Equal("lower1", Shown(mujer, "lower"));
            Assert.Equal("pantsmask1", Mask(mujer).name);
            m.AnteriorCamisa();
            Assert.Equal("pantsmask0", Mask(mujer).name);
            // With two tails, the first step reaches tail1 and the second stays there, so the
            // saved counter is 1.
            m.SiguienteCola();
            m.SiguienteCola();
            Assert.Equal("tail1", Shown(mujer, "tail"));
            Assert.Equal(new[] { 0, 1, 1 }, new[] { "ContadorCamisaMujer", "ContadorPantsMujer", "ContadorColaMujer" }.Select(PlayerPrefs.GetInt));
        }

        [Fact] // J81: spawned players send their saved parts; every copy keeps the chosen ones and drops the rest
        public void SpawnedPlayersApplyTheirSavedParts()
        {
            // The spawned copies read these counters; the female prefs choose the trousers and
            // horn 1.
            PlayerPrefs.SetInt("ContadorCamisa", 2);
            PlayerPrefs.SetInt("ContadorEyes", 1);
            PlayerPrefs.SetInt("ContadorPantsMujer", 1);
            PlayerPrefs.SetInt("ContadorCuernoMujer", 1);
            Host.RegisterResource("Male", Host.MakePrefab(() => Male(true)));
            Host.RegisterResource("Mujer", Host.MakePrefab(() => Mujer(true)));
            EnterNewRoom();
            var male = PhotonNetwork.Instantiate("Male", Vector3.zero, Quaternion.identity, 0);
            var mujer = PhotonNetwork.Instantiate("Mujer", Vector3.zero, Quaternion.identity, 0);
            // Three frames give the spawned copies time to send and apply their parts.
            Host.Frames(3);

            Assert.Equal("shirt2", Shown(male, "shirt"));
            Assert.Equal("hair0", Shown(male, "hair"));
            // Unchosen parts are removed rather than hidden, so Find returns null.
            Assert.Null(male.transform.Find("hair1"));
            Assert.Equal("mask2", Mask(male).name);
            EyesAre(male, 1);
            Assert.Equal("lower1,horn1", Shown(mujer, "lower") + "," + Shown(mujer, "horn"));
            Assert.Null(mujer.transform.Find("horn0"));
            // The female shirt counter was not seeded, so shirt 0 is worn over trousers, giving
            // pantsmask0.
            Assert.Equal("pantsmask0", Mask(mujer).name);
            EyesAre(mujer, 0);
        }
    }
}
