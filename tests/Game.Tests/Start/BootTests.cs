/*
 * Tests the start flow. Booting with the "Standard" style shows a loading screen whose bar and
 * radial fill move together. The game then reaches "menu2", after which the screen is destroyed
 * while the loader manager copy remains. Further tests cover a style that cannot be found and
 * texts chosen by the "Idioma" preference.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Start
{
    public class BootTests : EngineTest
    {
        [Fact] // J01
        public void IniciadorBootsIntoMenu2BehindTheLoadingScreen()
        {
            // Prefabs must be registered before the first scene is laid, so that the loading
            // screen can be built from them.
            Boot.RegisterPrefabs("Standard");
            Boot.LayFirstScene("Standard");
            Assert.Equal("Standard", LO_LoadingScreen.prefabName);
            var screen = Object.FindObjectOfType<LO_LoadingScreen>();
            var radial = screen.GetComponentInChildren<LO_RadialSlider>();
            // After two frames the load is under way but not done, so the bar sits strictly
            // between 0.1 and 0.9.
            Host.Frames(2);
            Assert.InRange(screen.progressBar.value, 0.1f, 0.9f);
            // The radial image's fill mirrors the bar value.
            Assert.Equal(screen.progressBar.value, radial.sliderImage.fillAmount);
            Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "menu2", 20));
            Host.Frames(2);
            // Unity's overloaded == reports destroyed objects as null, so this checks that the
            // loading screen was removed.
            Assert.True(screen == null);
            Assert.NotNull(GameObject.Find("Looader Manager(Clone)"));
        }

        [Fact]
        public void AMissingLoadingStyleStillLoadsTheScene()
        {
            // The prefab name resolves to nothing, yet the scene still switches to "lobby" within
            // one frame and an error line is logged.
            LO_LoadingScreen.prefabName = "Nope";
            LO_LoadingScreen.LoadScene("lobby");
            Host.Frame();
            Assert.Equal("lobby", SceneManager.GetActiveScene().name);
            Assert.Contains(Host.Log, l => l.StartsWith("Error: Loading style not found"));
        }

        [Fact] // J05, J06
        public void TextsFollowTheLanguageAndClearOnEnable()
        {
            // Idioma 2 picks the Portugues text. Host.Set returns its target, so the two calls
            // chain.
            PlayerPrefs.SetInt("Idioma", 2);
            var t = Lay<TextoIdioma>(x => { x.gameObject.AddComponent<Text>(); Host.Set(Host.Set(x, "Portugues", "Olá"), "Ingles", "Hi"); });
            Host.Frame();
            Assert.Equal("Olá", t.GetComponent<Text>().text);
            // With no Idioma key set, the Ingles text is used.
            PlayerPrefs.DeleteKey("Idioma");
            var unset = Lay<TextoIdioma>(x => { x.gameObject.AddComponent<Text>(); Host.Set(x, "Ingles", "Hi"); });
            Host.Frame();
            Assert.Equal("Hi", unset.GetComponent<Text>().text);

            var field = new GameObject("f").AddComponent<Text>();
            var clear = Lay<ClearTextOnEnable>(c => c.Texts = new[] { field });
            // Text typed while the object is inactive is wiped when the object is enabled again.
            clear.gameObject.SetActive(false);
            field.text = "typed";
            clear.gameObject.SetActive(true);
            Assert.Equal("", field.text);
        }
    }
}
