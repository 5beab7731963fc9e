using UnityEngine;
using UnityEngine.UI;
using UnnyNet;
using Xunit;

namespace Game.Tests.Accounts
{
    public class SocialTests : AccountTest
    {
        sealed class Popup { public GameObject Ventana; public Text Coronas, Oro; }

        static Popup Logros()
        {
            var p = new Popup();
            Lay<LogrosUnnyNet>(l =>
            {
                Host.Set(l, "VentanaPadreRecompensa", p.Ventana = Window("Recompensa"));
                Host.Set(l, "Logro_Venatana", Window("Logro"));
                Host.Set(l, "CoronasT", p.Coronas = UI<Text>("Coronas"));
                Host.Set(l, "OroT", p.Oro = UI<Text>("Oro"));
            });
            return p;
        }

        [Fact] // J40
        public void AGuildMadeInTheOverlayIsSavedAndFetchedAtTheNextLogin()
        {
            var s = Registered();
            Assert.Equal(1, UnnyNetHost.OverlayOpens);
            Assert.Null(UnnyNetHost.CreateGuild("Lobos", "amigos", "open"));
            Host.Frames(3);
            Assert.Equal("Lobos", PlayerPrefs.GetString("NombreGuild"));
            Assert.Contains("On Achievement Completed by id 1", Host.Log);

            PlayerPrefs.SetString("NombreGuild", "");
            s.Entrar("ana");
            Assert.True(Host.RunUntil(() => Host.Log.Exists(l => l.StartsWith("Guild Info Loaded"))));
            Assert.Equal("Lobos", PlayerPrefs.GetString("NombreGuild"));
            Assert.Equal(1, UnnyNetHost.OverlayOpens);
        }

        [Fact] // J41
        public void ACompletedAchievementShowsItsRewardAndCreditsIt()
        {
            var s = Registered();
            var p = Logros();
            Host.Frame();
            UnnyNet.UnnyNet.ReportAchievements(1, 1, null);
            Assert.True(Host.RunUntil(() => p.Ventana.activeSelf));
            Assert.Equal(("25", "150"), (p.Coronas.text, p.Oro.text));
            Assert.Equal((650, 25), ((int)s.Guardado.DatosNuevosa[0], (int)s.Guardado.DatosNuevosa[2]));
        }

        [Fact]
        public void RewardsStillArriveWhenSistemaUnnyNetStartsAfterLogrosUnnyNet()
        {
            var p = Logros();
            Registered();
            UnnyNet.UnnyNet.ReportAchievements(10, 1, null);
            Assert.True(Host.RunUntil(() => p.Ventana.activeSelf));
            Assert.Equal("150", p.Coronas.text);
        }

        [Fact]
        public void VisitingTheLastOfTheTenMapsReportsAchievement12()
        {
            Registered();
            foreach (var i in new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 }) PlayerPrefs.SetString("Mapa" + i + "Logro", "true");
            Host.SceneLayouts["Terrace"] = () => Logros();
            Host.LoadScene("Terrace");
            Assert.True(Host.RunUntil(() => Host.Log.Contains("On Achievement Completed by id 12")));
            Assert.Equal("true", PlayerPrefs.GetString("Mapa10Logro"));
        }
    }
}
