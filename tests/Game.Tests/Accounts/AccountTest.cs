using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests.Accounts
{
    /// <summary>The login scene ("menu2") as the game holds it: the "CHAT" object with SistemaGuardado and
    /// SistemaUnnyNet, the Login screen with its fields and windows; and players made through the service.</summary>
    public abstract class AccountTest : EngineTest
    {
        protected sealed class Pantalla
        {
            public Login Login;
            public SistemaGuardado Guardado;
            public GameObject Logeado, Menu, Registro, Cargando, Ban;
            public Text ErrorLogin, ErrorRegistro, Nick, Razon;

            public void Registrar(string user, string password = "secret1")
            {
                Login.UsernameRegister.text = user; Login.PasswordRegister.text = password; Login.EmailRegister.text = user + "@example.org";
                Login.Registrarse();
            }
            public void Entrar(string user, string password = "secret1")
            {
                Login.UsernameLogin.text = user; Login.PasswordLogin.text = password;
                Login.Logearse();
            }
        }

        protected static Datos Defaults() => new Datos
        {
            Coins = { 500, 20, 5 },
            Personajes = { true, false, false },
            Complementos = { false, false },
            Accesorios = { false, false, false, false },
        };

        static SistemaGuardado AddGuardado(GameObject chat)
        {
            var g = chat.AddComponent<SistemaGuardado>();
            Host.Set(g, "DatosDefault", Defaults());
            g.DatosNuevosa = new List<ObscuredInt> { 0, 0, 0 };
            return g;
        }

        protected static SistemaGuardado Chat(string name = "CHAT")
        {
            SistemaGuardado g = null;
            Host.Lay(() => g = AddGuardado(new GameObject(name)));
            return g;
        }

        protected static T UI<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();
        protected static GameObject Window(string name, bool active = false)
        {
            var w = new GameObject(name);
            w.SetActive(active);
            return w;
        }

        protected static Pantalla LoginScreen()
        {
            var p = new Pantalla();
            Host.Lay(() =>
            {
                var chat = new GameObject("CHAT");
                p.Guardado = AddGuardado(chat);
                var unny = chat.AddComponent<SistemaUnnyNet>();
                p.Login = new GameObject("Login").AddComponent<Login>();
                var l = p.Login;
                l.UsernameLogin = UI<InputField>("User"); l.PasswordLogin = UI<InputField>("Pass");
                l.UsernameRegister = UI<InputField>("RUser"); l.PasswordRegister = UI<InputField>("RPass"); l.EmailRegister = UI<InputField>("REmail");
                l.VentanaLogeado = p.Logeado = Window("Logeado");
                l.VentanaLogin = p.Menu = Window("Login", true);
                l.VentanaRegister = p.Registro = Window("Register");
                l.VentanaCargando = p.Cargando = Window("Cargando");
                l.VentanaDeBan = p.Ban = Window("Ban");
                l.RazonDelBan = p.Razon = UI<Text>("Razon");
                l.UrlContacto = "https://example.org/contact";
                Host.Set(l, "ErrorLogin", p.ErrorLogin = UI<Text>("ErrorLogin"));
                Host.Set(l, "ErrorRegister", p.ErrorRegistro = UI<Text>("ErrorRegister"));
                Host.Set(l, "ReflejarNickname", p.Nick = UI<Text>("Nick"));
                Host.Set(l, "PadreGuardado", p.Guardado);
                Host.Set(l, "PadreUnny", unny);
            });
            Host.Frame();
            return p;
        }

        /// <summary>Registers (and so signs in) an account straight through the service.</summary>
        protected static void SignUp(string user, string password = "secret1")
        {
            PlayFabClientAPI.RegisterPlayFabUser(new RegisterPlayFabUserRequest { Username = user, Password = password }, null, null);
            Host.Frame();
        }

        /// <summary>What another SistemaGuardado loads for the signed-in account.</summary>
        protected static Datos Reload()
        {
            var other = Chat("CHAT2");
            other.Load();
            Host.Frames(3);
            return other.MisDatos;
        }
    }
}
