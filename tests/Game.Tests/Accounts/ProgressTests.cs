using UnityEngine;
using Xunit;

namespace Game.Tests.Accounts
{
    public class ProgressTests : AccountTest
    {
        [Fact] // J34
        public void ChangesAreSavedAndLoadedBackForTheAccount()
        {
            SignUp("ana");
            var g = Chat();
            g.Load();          // a new account has nothing saved: the defaults are saved for it
            Host.Frames(3);
            g.ActualizarDatosCoins(0, 100, true, false);
            g.ActualizarDatosCoins(1, 5, false, true);
            g.ActualizarDatosAccesorios(2, true);
            g.ActualizarDatosPersonaje(1, true);
            g.ActualizarDatosComplementos(0, true);
            // Five updates are queued. The test waits until processing ends rather than for a
            // fixed number of frames.
            Assert.True(Host.RunUntil(() => !g.ProcesandoDatos));

            var d = Reload();
            // 500 + 100 = 600 at index 0, and the false/true pair takes 5 off 20 at index 1,
            // giving 15.
            Assert.Equal(new[] { 600, 15, 0 }, d.Coins);
            Assert.Equal((false, true), (d.Accesorios[1], d.Accesorios[2]));
            // Personajes[0] was never set, so it is true only because the defaults have it.
            Assert.Equal((true, true, false), (d.Personajes[0], d.Personajes[1], d.Personajes[2]));
            Assert.Equal((true, false), (d.Complementos[0], d.Complementos[1]));
        }

        [Fact]
        public void ASecondNewAccountStartsFromTheDefaultsNotFromTheFirst()
        {
            var g = Chat();
            SignUp("ana");
            g.SaveDefault();
            g.ActualizarDatosAccesorios(1, true);
            g.ActualizarDatosCoins(0, 50, true, false);
            Host.Frames(2);

            // The same SistemaGuardado that still holds the first account's 550 coins and
            // Accesorios[1].
            SignUp("bea");
            g.Load();
            Host.Frames(3);
            Assert.Equal(new[] { 500, 20, 0 }, Reload().Coins);
            Assert.False(Reload().Accesorios[1]);
            // The in-memory values of g are replaced by the defaults too, not only the saved data.
            Assert.Equal(500, (int)g.DatosNuevosa[0]);
        }

        [Fact]
        public void ALoadThatFailsForAnotherReasonKeepsTheDataAndSavesNothing()
        {
            var g = Chat();
            g.MisDatos = Menu2.Defaults();
            g.MisDatos.Coins[0] = 7;
            g.Load();          // nobody signed in
            Host.Frames(3);
            Assert.Equal(7, g.MisDatos.Coins[0]);
            // The failure must not be taken for an empty new account, so no defaults are written.
            Assert.DoesNotContain("Saving default...", Host.Log);
        }
    }
}
