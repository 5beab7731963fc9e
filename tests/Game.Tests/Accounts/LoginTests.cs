/*
 * Tests of the login scene: registering, logging in with right and wrong credentials, remembered
 * players, bans, quitting, KTPlay rewards, the served voice quality and the direct start. Each
 * test builds the screen with LoginScreen and drives it through Pantalla or straight through the
 * service. It runs frames so the answers arrive, then checks the windows, texts, stored data and
 * what Host recorded.
 */
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;

namespace Game.Tests.Accounts
{
    public class LoginTests : AccountTest
    {
        [Fact] // J30
        public void RegisteringMakesTheAccountWithTheDefaultSaveAndShowsTheLoggedInWindow()
        {
            var s = LoginScreen();
            s.Registro.SetActive(true);
            s.Registrar("ana");
            // The loading window is shown at once, before any frame runs, and is hidden again once
            // the answers have come in.
            Assert.True(s.Cargando.activeSelf);
            Host.Frames(3);
            Assert.True(s.Logeado.activeSelf);
            Assert.False(s.Registro.activeSelf || s.Cargando.activeSelf);
            Assert.Equal("ana", s.Nick.text);
            // The default save holds 500, 20 and 0 coins.
            Assert.Equal(new[] { 500, 20, 0 }, Reload().Coins);
        }

        [Fact]
        public void ATakenNameIsRefusedWithTheServiceText()
        {
            var s = LoginScreen();
            SignUp("ana");
            // ANA differs from the taken ana only in case and is still expected to be refused.
            s.Registrar("ANA");
            Host.Frames(2);
            Assert.Equal("Username not available", s.ErrorRegistro.text);
            Assert.False(s.Cargando.activeSelf || s.Logeado.activeSelf);
        }

        [Fact] // J31
        public void LoggingInShowsTheNicknameAndLoadsTheProgress()
        {
            var s = LoginScreen();
            SignUp("ana");
            var earlier = Chat("CHAT2");
            earlier.SaveDefault();
            // The earlier session saves the defaults and then changes the coins, so the login is
            // expected to load 600 as the first value: the default 500 plus 100.
            earlier.ActualizarDatosCoins(0, 100, true, false);
            Host.Frames(2);

            s.Entrar("ana");
            Assert.True(s.Cargando.activeSelf);
            Host.Frames(4);
            Assert.True(s.Logeado.activeSelf);
            Assert.False(s.Menu.activeSelf || s.Cargando.activeSelf || s.Login.VentanaDeBan.activeSelf);
            Assert.Equal("ana", s.Nick.text);
            Assert.Equal(600, (int)s.Guardado.DatosNuevosa[0]);
            // A form login leaves UltModeExp set to Login, the same value the
            // remembered-credentials test sets by hand.
            Assert.Equal("Login", PlayerPrefs.GetString("UltModeExp"));
            // Host.Log is checked so that an exception the scene only logged still fails the test.
            Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
        }

        /// <summary>
        /// There are two cases: the right user with a wrong password, and an unknown user. Each
        /// must show the service's text and leave neither the loading nor the logged-in window
        /// shown.
        /// </summary>
        [Theory]
        [InlineData("ana", "wrong", "Invalid username or password")]
        [InlineData("nobody", "secret1", "User not found")]
        public void AWrongPasswordOrUserShowsTheErrorAndClosesTheLoadingWindow(string user, string password, string error)
        {
            var s = LoginScreen();
            SignUp("ana");
            s.Entrar(user, password);
            Host.Frames(2);
            Assert.Equal(error, s.ErrorLogin.text);
            Assert.False(s.Cargando.activeSelf || s.Logeado.activeSelf);
        }

        [Fact]
        public void TheRememberedPlayerLogsInWithDataAndAnEmptyForm()
        {
            var s = LoginScreen();
            SignUp("ana");
            // Only the user name is left remembered; the login itself comes from the data passed
            // to LogearConDatos.
            PlayerPrefs.SetString("UsuarioRc", "ana");    // as an earlier login left it
            s.Login.LogearConDatos("ana", "secret1");
            Host.Frames(4);
            Assert.True(s.Logeado.activeSelf);
            Assert.Equal("ana", s.Nick.text);
        }

        [Fact] // J32
        public void ABannedPlayerSeesTheReasonAndCanAskForContact()
        {
            var s = LoginScreen();
            SignUp("ana");
            // The ban is written under the key Ban for the account SignUp just signed in, before
            // the screen logs in.
            PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest { Data = new Dictionary<string, string> { ["Ban"] = "cheating" } }, null, null);
            s.Entrar("ana");
            Host.Frames(4);
            Assert.True(s.Login.VentanaDeBan.activeSelf);
            Assert.Equal("cheating", s.Login.RazonDelBan.text);
            s.Login.ContactarBanErroneo();
            // Exactly one URL, UrlContacto, is expected to have been opened.
            Assert.Equal(new[] { s.Login.UrlContacto }, Host.OpenedUrls);
        }

        [Fact] // J38
        public void SalirQuits()
        {
            LoginScreen().Login.Salir();
            Assert.True(Host.QuitRequested);
        }

        [Fact] // J42
        public void KTPlayRewardsCreditCoinsGemsAndAnAccessory()
        {
            Registered();
            // The three rewards add 100 coins, 5 gems and accessory 3. On top of the default 500,
            // 20 and 0 that gives 600, 25 and 0.
            KTPlayHost.DispatchRewards(new KTPlayRewardsItem { name = "Coins", value = 100 },
                new KTPlayRewardsItem { name = "Gem", value = 5 }, new KTPlayRewardsItem { name = "Obj", value = 3 });
            Host.Frames(3);
            var d = Reload();
            Assert.Equal(new[] { 600, 25, 0 }, d.Coins);
            Assert.True(d.Accesorios[3]);
        }

        [Fact] // J33
        public void RememberedCredentialsLogInWithoutTheFormAndLogoutGoesBackToTheMenu()
        {
            SignUp("ana");
            // These keys are set before the screen is laid, so the screen is expected to log in on
            // its own during the frames that follow.
            PlayerPrefs.SetString("UltModeExp", "Login");    // as an earlier login left them
            PlayerPrefs.SetString("UsuarioRc", "ana");
            PlayerPrefs.SetString("ContraseñaRc", "secret1");
            var s = LoginScreen();
            Host.Frames(4);
            Assert.True(s.Logeado.activeSelf && !s.Menu.activeSelf);
            Assert.Equal("ana", s.Nick.text);

            // Logout is on SistemaInicioDirectoAndAudioCalidad, not Login. It shows the menu again
            // at once, with no frame run, and empties both remembered keys.
            Object.FindObjectOfType<SistemaInicioDirectoAndAudioCalidad>().Logout();
            Assert.True(s.Menu.activeSelf && !s.Logeado.activeSelf);
            Assert.Equal(("", ""), (PlayerPrefs.GetString("UltModeExp"), PlayerPrefs.GetString("UsuarioRc")));
        }

        [Fact] // J33: the voice quality served at UrlAudioCalidad sets the sampling rate
        public void TheServedVoiceQualitySetsTheSamplingRate()
        {
            Menu2.Lay();
            var file = System.IO.Path.Combine(Application.persistentDataPath, "calidad.txt");
            // The quality is served from a file URL under persistentDataPath. A value of 3 is
            // expected to set 16000 Hz sampling, which Wait.Until polls for.
            System.IO.File.WriteAllText(file, "3");
            Host.Set(Object.FindObjectOfType<SistemaInicioDirectoAndAudioCalidad>(), "UrlAudioCalidad", new System.Uri(file).AbsoluteUri);
            var voice = Object.FindObjectOfType<PhotonVoiceSettings>();
            Assert.True(Wait.Until(() => voice.SamplingRate == POpusCodec.Enums.SamplingRate.Sampling16000));
        }

        [Fact]
        public void ADirectStartIsRememberedForTheNextStart()
        {
            var s = LoginScreen();
            // Comenzar shows the logged-in window at once. A second LoginScreen then opens logged
            // in without its menu, which shows the direct start was remembered.
            Object.FindObjectOfType<DIRECTPLAY>().Comenzar();
            Assert.True(s.Logeado.activeSelf);

            var next = LoginScreen();
            Assert.True(next.Logeado.activeSelf && !next.Menu.activeSelf);
        }
    }
}
