// The host's part for the login scene "menu2": the "CHAT" object kept across scenes (SistemaGuardado,
// SistemaUnnyNet, the friends and private chat: Chat with its friend row template, friend list, private chat window
// and go-to-room window; CachePersonaje, publicidad), the Login screen with its fields and windows, and the start
// (SistemaInicioDirectoAndAudioCalidad with DIRECTPLAY and the voice settings), as the scene holds them. The start's
// two web addresses and the chat's app id are left empty.
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public static class Menu2
{
    /// <summary>A new player's progress: coins, gems, crowns; the first character; no add-ons or accessories.</summary>
    public static Datos Defaults() => new Datos
    {
        Coins = { 500, 20, 0 },
        Personajes = Enumerable.Range(0, 20).Select(i => i == 0).ToList(),
        Complementos = Enumerable.Repeat(false, 5).ToList(),
        Accesorios = Enumerable.Repeat(false, 30).ToList(),
    };

    public static SistemaGuardado AddGuardado(GameObject go)
    {
        var g = go.AddComponent<SistemaGuardado>();
        Host.Set(g, "DatosDefault", Defaults());
        g.DatosNuevosa = new List<ObscuredInt> { 0, 0, 0 };
        return g;
    }

    static T UI<T>(string name, GameObject parent = null) where T : Component => Window(name, true, parent).AddComponent<T>();
    static GameObject Window(string name, bool active, GameObject parent = null)
    {
        var w = new GameObject(name);
        w.transform.SetParent(parent?.transform);
        w.SetActive(active);
        return w;
    }

    /// <summary>Chat on "CHAT" with its friend row template, the friend list, the private chat window the rows open
    /// and the go-to-room window (IrRoom with its player counter).</summary>
    static void AddAmigos(GameObject go)
    {
        var chat = go.AddComponent<Chat>();
        var privado = UI<ChatPrivado>("Chat privado", go);
        var ventana = Window("Ventana chat", false, privado.gameObject);
        Host.Set(privado, "Padre", chat); Host.Set(privado, "VentanaChat", ventana);
        Host.Set(privado, "ChatTexto", UI<Text>("Mensajes", ventana)); Host.Set(privado, "UserTitle", UI<Text>("Amigo", ventana));
        Host.Set(privado, "MensajeInput", UI<InputField>("Mensaje", ventana));
        var fila = UI<BotonAmigo>("Fila amigo", go);
        fila.NOTIFI = UI<ASMaterialIcon.MaterialVectorIcon>("Notificacion", fila.gameObject);
        fila.StatusImg = UI<ASMaterialIcon.MaterialVectorIcon>("Estado", fila.gameObject);
        foreach (var f in new[] { "NombreTx", "SalaTx", "StatusTexto" }) Host.Set(fila, f, UI<Text>(f, fila.gameObject));
        fila.bottonNoAmigo = Window("Agregar amigo", false, fila.gameObject);
        Host.Set(fila, "BotonIr", Window("Ir", false, fila.gameObject)); Host.Set(fila, "padreChat", privado);
        Host.Set(chat, "BotonAmigoPrefab", fila); Host.Set(chat, "RutaAmigos", Window("Amigos", true, go).transform);
        chat.VentanaIr = Window("Ir a sala", false, go);
        chat.PadreIr = chat.VentanaIr.AddComponent<IrRoom>();
        chat.PadreIr.ContadorPlayers = UI<Text>("Jugadores", chat.VentanaIr);
        Host.Set(chat.PadreIr, "Selec", UI<Button>("Entrar", chat.VentanaIr));
    }

    public static Login Lay()
    {
        Login l = null;
        Host.Lay(() =>
        {
            var chat = new GameObject("CHAT", typeof(DontDestroy));
            var guardado = AddGuardado(chat);
            var unny = chat.AddComponent<SistemaUnnyNet>();
            AddAmigos(chat);
            chat.AddComponent<CachePersonaje>();
            chat.AddComponent<publicidad>();
            l = new GameObject("Login").AddComponent<Login>();
            l.UsernameLogin = UI<InputField>("Usuario"); l.PasswordLogin = UI<InputField>("Contraseña");
            l.UsernameRegister = UI<InputField>("Usuario registro"); l.PasswordRegister = UI<InputField>("Contraseña registro");
            l.EmailRegister = UI<InputField>("Correo registro");
            l.VentanaLogeado = Window("Logeado", false);
            l.VentanaLogin = Window("Login", true);
            l.VentanaRegister = Window("Registro", false);
            l.VentanaCargando = Window("Cargando", false);
            l.VentanaDeBan = Window("Ban", false);
            l.RazonDelBan = UI<Text>("Razon ban");
            l.UrlContacto = "https://example.org/contacto";
            Host.Set(l, "ErrorLogin", UI<Text>("Error login"));
            Host.Set(l, "ErrorRegister", UI<Text>("Error registro"));
            Host.Set(l, "ReflejarNickname", UI<Text>("Nickname"));
            Host.Set(l, "PadreGuardado", guardado);
            Host.Set(l, "PadreUnny", unny);
            var direct = new GameObject("Jugar directo").AddComponent<DIRECTPLAY>();
            Host.Set(direct, "VentanaLogeado", l.VentanaLogeado);
            var inicio = new GameObject("Inicio").AddComponent<SistemaInicioDirectoAndAudioCalidad>();
            Host.Set(inicio, "PadreAudio", new GameObject("PhotonVoice").AddComponent<PhotonVoiceSettings>());
            Host.Set(inicio, "VentanaMenu", l.VentanaLogin);
            Host.Set(inicio, "VentanaLogueado", l.VentanaLogeado);
            Host.Set(inicio, "PadreLogin", l);
            Host.Set(inicio, "PadreDirect", direct);
        });
        return l;
    }

    public static void Register(Login l, string user, string password)
    {
        l.UsernameRegister.text = user; l.PasswordRegister.text = password; l.EmailRegister.text = user + "@example.org";
        l.Registrarse();
    }

    public static void LogIn(Login l, string user, string password)
    {
        l.UsernameLogin.text = user; l.PasswordLogin.text = password;
        l.Logearse();
    }

    /// <summary>The name of the window that shows.</summary>
    public static string Showing(Login l) =>
        new[] { l.VentanaDeBan, l.VentanaCargando, l.VentanaLogeado, l.VentanaRegister, l.VentanaLogin }.FirstOrDefault(w => w.activeSelf)?.name ?? "none";
}
