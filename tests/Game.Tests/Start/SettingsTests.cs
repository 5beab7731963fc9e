/*
 * Tests start-menu helpers. Links record the URLs they open in Host.OpenedUrls, and display setup
 * sets screen, frame-rate and quality values. Reglamento opens the window for the stored language,
 * and small buttons write PlayerPrefs keys.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests.Start
{
    public class SettingsTests : EngineTest
    {
        [Fact] // J03
        public void LinksOpenTheirUrls()
        {
            // Each link component opens its URL through its own method, and the calls appear in
            // OpenedUrls in the order they were made.
            Lay<LO_LaunchURL>().urlLinkOrWeb("https://example.org/a");
            Lay<SocialIcon>(s => Host.Set(s, "UrlDiscord", "https://example.org/d")).IrDiscord();
            Lay<ItemMuseo>(s => Host.Set(s, "UrlYoutube", "https://example.org/y")).AbrirYoutube();
            Assert.Equal(new[] { "https://example.org/a", "https://example.org/d", "https://example.org/y" }, Host.OpenedUrls);
        }

        [Fact] // J04
        public void ResolucionAndAutomataUiSetTheDisplay()
        {
            // The manager prefab carries DontDestroy, and AutomataUi instantiates it as "Looader
            // Manager(Clone)".
            var manager = Host.MakePrefab(() => new GameObject("Looader Manager", typeof(LO_SelectStyle), typeof(DontDestroy)));
            Lay<Resolucion>();
            Lay<AutomataUi>(a => Host.Set(a, "Crearsa", manager));
            // Laying the two components leaves the display at 1024 × 600, 60 fps and lodBias 0.5.
            Assert.Equal((1024, 600, 60), (Screen.width, Screen.height, Application.targetFrameRate));
            Assert.Equal(0.5f, QualitySettings.lodBias);
            var copy = GameObject.Find("Looader Manager(Clone)");
            Assert.NotNull(copy.GetComponent<LO_SelectStyle>());
            // Loading another scene leaves the copy alive.
            SceneManager.LoadScene("other");
            Host.Frame();
            Assert.True(copy != null); // DontDestroy kept it
        }

        /// <summary>
        /// Idioma values 1 to 4 map to ES, PT, EN and RU, and 7 falls back to EN. Case 0 sets no
        /// key, so no window opens.
        /// </summary>
        [Theory] // J05
        [InlineData(1, "ES"), InlineData(2, "PT"), InlineData(3, "EN"), InlineData(4, "RU"), InlineData(7, "EN"), InlineData(0, null)]
        public void ReglamentoOpensTheWindowOfTheLanguage(int idioma, string expected)
        {
            if (idioma != 0) PlayerPrefs.SetInt("Idioma", idioma);
            var w = new[] { "ES", "PT", "EN", "RU" };
            // Each window starts inactive, so the one left active afterwards is the one that was
            // opened.
            GameObject[] windows = System.Array.ConvertAll(w, n => { var g = new GameObject(n); g.SetActive(false); return g; });
            Lay<Reglamento>(r => { r.VentanaEspañol = windows[0]; r.VentanaPortugues = windows[1]; r.VentanaIngles = windows[2]; r.VentanaRuso = windows[3]; });
            Host.Frame();
            Assert.Equal(expected, System.Array.Find(windows, g => g.activeSelf)?.name);
        }

        [Fact] // J06
        public void SmallHelpersStoreOptionsAndHide()
        {
            var q = Lay<QuitarOpcionesAdicionales>();
            // Activar and Desactivar store "Si" and "No" under MovimientoManos.
            q.Activar();
            Assert.Equal("Si", PlayerPrefs.GetString("MovimientoManos"));
            q.Desactivar();
            Assert.Equal("No", PlayerPrefs.GetString("MovimientoManos"));

            // An AudioEmote of "No" destroys SiMostrarAudio, and a Personaje of "0-33" deactivates
            // SiEsPersonajeCargado's object.
            PlayerPrefs.SetString("AudioEmote", "No");
            PlayerPrefs.SetString("Personaje", "0-33");
            var audio = Lay<SiMostrarAudio>();
            var loaded = Lay<SiEsPersonajeCargado>();
            Host.Frame();
            Assert.True(audio == null);
            Assert.False(loaded.gameObject.activeSelf);
        }


        [Fact] // J113
        public void BotonServidorStoresVersionAndLanguage()
        {
            // Seleccionar stores the version, the language and a PrimerInicio of 1.
            Lay<BotonServidor>(b => { b.Version = "v2"; b.Idioma = 4; }).Seleccionar();
            Assert.Equal(("v2", 4, 1), (PlayerPrefs.GetString("Version"), PlayerPrefs.GetInt("Idioma"), PlayerPrefs.GetInt("PrimerInicio")));
        }
    }
}
