/*
 * Base for the account tests. It lays the login scene through Menu2 and wraps that scene's windows
 * and texts in Pantalla. Its helpers work on the service directly. A test gets a screen from
 * LoginScreen or Registered and may make other players beside it with SignUp. It reads back what
 * was stored with Reload, which loads through a second SistemaGuardado.
 */
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests.Accounts
{
    /// <summary>The login scene as the program lays it (Menu2), and players made straight through the service.</summary>
    public abstract class AccountTest : EngineTest
    {
        protected sealed class Pantalla
        {
            public Login Login;
            /// <summary>
            /// Each property is an expression body, so the lookup through Host.Get runs again on
            /// every read and gives whatever the Login holds at that moment.
            /// </summary>
            public SistemaGuardado Guardado => Host.Get<SistemaGuardado>(Login, "PadreGuardado");
            public GameObject Logeado => Login.VentanaLogeado;
            public GameObject Menu => Login.VentanaLogin;
            public GameObject Registro => Login.VentanaRegister;
            public GameObject Cargando => Login.VentanaCargando;
            public Text ErrorLogin => Host.Get<Text>(Login, "ErrorLogin");
            public Text ErrorRegistro => Host.Get<Text>(Login, "ErrorRegister");
            public Text Nick => Host.Get<Text>(Login, "ReflejarNickname");
            /// <summary>
            /// Both default to secret1, the password SignUp also defaults to, so a screen login
            /// matches an account made with SignUp unless the test passes another password.
            /// </summary>
            public void Registrar(string user, string password = "secret1") => Menu2.Register(Login, user, password);
            public void Entrar(string user, string password = "secret1") => Menu2.LogIn(Login, user, password);
        }

        protected static Pantalla LoginScreen()
        {
            var p = new Pantalla { Login = Menu2.Lay() };
            // One frame runs after the scene is laid, so anything a test sets beforehand
            // (remembered PlayerPrefs, for instance) is in place before that first frame.
            Host.Frame();
            return p;
        }

        /// <summary>A screen whose player has just registered.</summary>
        protected static Pantalla Registered()
        {
            var s = LoginScreen();
            s.Registrar("ana");
            // Three frames give the queued answers to the registration time to run before the
            // screen is handed back.
            Host.Frames(3);
            return s;
        }

        protected static SistemaGuardado Chat(string name = "CHAT")
        {
            SistemaGuardado g = null;
            // The save system is laid through Host.Lay like the scene itself. The name tells it
            // apart from the screen's own: CHAT by default, CHAT2 from Reload.
            Host.Lay(() => g = Menu2.AddGuardado(new GameObject(name)));
            return g;
        }

        protected static T UI<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();
        protected static GameObject Window(string name)
        {
            var w = new GameObject(name);
            // Windows start inactive, so a test can see the code under test show them.
            w.SetActive(false);
            return w;
        }

        /// <summary>Registers (and so signs in) an account straight through the service.</summary>
        protected static void SignUp(string user, string password = "secret1")
        {
            // Both callbacks are null because only the account is needed; the following frame lets
            // the call finish.
            PlayFabClientAPI.RegisterPlayFabUser(new RegisterPlayFabUserRequest { Username = user, Password = password }, null, null);
            Host.Frame();
        }

        /// <summary>What another SistemaGuardado loads for the signed-in account.</summary>
        protected static Datos Reload()
        {
            // A separate SistemaGuardado loads the stored data, so the check does not rest on what
            // the screen holds in memory. Three frames pass before MisDatos is read.
            var other = Chat("CHAT2");
            other.Load();
            Host.Frames(3);
            return other.MisDatos;
        }
    }
}
