using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Accounts
{
    public class ReportTests : AccountTest
    {
        [Theory] // J36
        [InlineData("bob", "Success")]
        [InlineData("nobody", "User not found")]
        [InlineData("", "Username Invalid")]
        public void AReportNeedsAKnownPlayer(string name, string answer)
        {
            SignUp("bob");
            SignUp("ana");
            InputField user = null, reason = null;
            GameObject cargando = null;
            var r = Lay<ReportarJugador>(x =>
            {
                Host.Set(x, "ErrorTexto", UI<Text>("Error"));
                Host.Set(x, "UsuarioInput", user = UI<InputField>("User"));
                Host.Set(x, "RasonInput", reason = UI<InputField>("Reason"));
                Host.Set(x, "VentanaCargando", cargando = Window("Cargando"));
            });
            user.text = name;
            reason.text = "spam";
            r.EnviarReporte();
            Host.Frames(3);
            Assert.Equal(answer, Host.Get<Text>(r, "ErrorTexto").text);
            Assert.False(cargando.activeSelf);
        }
    }
}
