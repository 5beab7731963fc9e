/*
 * Tests for the Halloween mission panel. Evento lays the panel with a named skin button that
 * starts non-interactable. Contadores reopens the panel and joins its three counter texts. The
 * tests drive found items, found bones and the "SkinHalloween" PlayerPrefs count. They check the
 * accessory and character unlocks, the victory windows, and that those windows close after frames
 * run.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Missions
{
    public class HalloweenTests : MissionTest
    {
        static HallowenMision1 Evento()
        {
            // Panel only fills fields left unset, so setting PadreBotonSkin here first gives it a
            // Button named "Skin" rather than one named after the field.
            var h = Panel<HallowenMision1>(c => Host.Set(c, "PadreBotonSkin", UI<Button>("Skin")));
            // Starting non-interactable lets the test see the panel turn the button on only once
            // the skin count reaches 25.
            Host.Get<Button>(h, "PadreBotonSkin").interactable = false;
            Host.Frame();
            return h;
        }

        static string Contadores(HallowenMision1 h)
        {
            // Abrir is called before reading so the counters reflect the current state, giving
            // text such as "9/10 1/5 24/25".
            h.Abrir();
            return Txt(h, "ContadorTexto") + " " + Txt(h, "ContadorTexto1") + " " + Txt(h, "ContadorTexto2");
        }

        [Fact] // J92
        public void FoundItemsBonesAndWinsUnlockTheirRewards()
        {
            var s = Registered();
            var h = Evento();
            for (int i = 0; i < 9; i++) h.Encontrar(i);
            // Item 3 is found a second time, and the item count stays at 9/10.
            h.Encontrar(3);
            h.EncontrarHueso(4);
            // 24 of 25 skin pieces, one short of the unlock.
            PlayerPrefs.SetInt("SkinHalloween", 24);
            Assert.Equal("9/10 1/5 24/25", Contadores(h));
            Assert.False(s.Guardado.MisDatos.Accesorios[25]);

            // Item 9 completes the items at 10/10, and bones 0 to 3 plus bone 4 complete 5/5; both
            // victory windows open together.
            h.Encontrar(9);
            for (int i = 0; i < 4; i++) h.EncontrarHueso(i);
            Assert.True(W(h, "VentanaVictoria1").activeSelf && W(h, "VentanaVictoria2").activeSelf);
            Assert.True(s.Guardado.MisDatos.Accesorios[25] && s.Guardado.MisDatos.Accesorios[26]);
            // Four one-second frames are enough for both windows to close.
            Host.Frames(4, 1f);
            Assert.False(W(h, "VentanaVictoria1").activeSelf || W(h, "VentanaVictoria2").activeSelf);

            // With only 24 pieces the unlock does nothing: the button stays off and character 16
            // is not granted.
            h.DesbloquearSkin();
            Assert.False(Host.Get<Button>(h, "PadreBotonSkin").interactable || s.Guardado.MisDatos.Personajes[16]);
            PlayerPrefs.SetInt("SkinHalloween", 25);
            Assert.Equal("10/10 5/5 25/25", Contadores(h));
            Assert.True(Host.Get<Button>(h, "PadreBotonSkin").interactable);
            h.DesbloquearSkin();
            Assert.True(s.Guardado.MisDatos.Personajes[16] && W(h, "VentanaVictoria3").activeSelf);
            Host.Frames(4, 1f);
            h.DesbloquearSkin();   // already unlocked: no second popup
            Assert.False(W(h, "VentanaVictoria3").activeSelf);
        }

        [Fact]
        public void AFinishedMissionShowsItsFullCountAtTheNextVisitAndIsNotWonAgain()
        {
            var s = Registered();
            var h = Evento();
            for (int i = 0; i < 10; i++) h.Encontrar(i);
            for (int i = 0; i < 5; i++) h.EncontrarHueso(i);
            Host.Frames(4, 1f);

            // A second panel reads the finished state and shows full counts without reopening the
            // victory windows; the skin counter reads 0/25 because this test never sets
            // SkinHalloween.
            var next = Evento();
            Assert.Equal("10/10 5/5 0/25", Contadores(next));
            Assert.False(W(next, "VentanaVictoria1").activeSelf || W(next, "VentanaVictoria2").activeSelf);
        }
    }
}
