using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace Game.Tests.Accounts
{
    /// <summary>The "CHAT" object of the login scene as the game holds it, and a signed-up player.</summary>
    public abstract class AccountTest : EngineTest
    {
        protected static Datos Defaults() => new Datos
        {
            Coins = { 500, 20, 5 },
            Personajes = { true, false, false },
            Complementos = { false, false },
            Accesorios = { false, false, false, false },
        };

        protected static SistemaGuardado Chat(string name = "CHAT") => Lay<SistemaGuardado>(g =>
        {
            Host.Set(g, "DatosDefault", Defaults());
            g.DatosNuevosa = new List<ObscuredInt> { 0, 0, 0 };
        }, name);

        /// <summary>Registers (and so signs in) an account straight through the service.</summary>
        protected static void SignUp(string user, string password = "secret1")
        {
            PlayFabClientAPI.RegisterPlayFabUser(new RegisterPlayFabUserRequest { Username = user, Password = password }, null, null);
            Host.Frame();
        }

        protected static void SignIn(string user, string password = "secret1")
        {
            PlayFabClientAPI.LoginWithPlayFab(new LoginWithPlayFabRequest { Username = user, Password = password }, null, null);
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
