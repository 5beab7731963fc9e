using System.Collections.Generic;
using System.Linq;
using ASMaterialIcon;
using ExitGames.Client.Photon.Chat;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.World
{
    // J52 public chat, J53 friends and private chat.
    public class ChatTests : WorldTest
    {
        sealed class Friend : IChatClientListener
        {
            public readonly ChatClient Client;
            public readonly List<string> Got = new List<string>();
            public Friend(string name, string status)
            {
                Client = new ChatClient(this);
                Client.Connect("", "1", new AuthenticationValues(name));
                if (status != null) Client.SetOnlineStatus(2, status);
            }
            public void OnConnected() { }
            public void OnDisconnected() { }
            public void OnPrivateMessage(string sender, object message, string channelName) => Got.Add(sender + ":" + message);
            public void OnStatusUpdate(string user, int status, bool gotMessage, object message) { }
        }

        static void Account(string user) =>
            PlayFabClientAPI.RegisterPlayFabUser(new RegisterPlayFabUserRequest { Username = user, Password = "pw" }, null, null);

        /// <summary>The "CHAT" object of the player Juan, whose PlayFab friends are <paramref name="friends"/>.</summary>
        static (Chat chat, ChatPrivado window) LayChat(params string[] friends)
        {
            foreach (var f in friends.Append("Carla")) Account(f);
            Account("Juan");
            foreach (var f in friends) PlayFabClientAPI.AddFriend(new AddFriendRequest { FriendUsername = f }, null, null);
            PlayerPrefs.SetString("Username", "Juan");
            Chat chat = null; ChatPrivado window = null;
            Host.Lay(() =>
            {
                window = Part<ChatPrivado>("Privado");
                foreach (var f in new[] { "ChatTexto", "UserTitle" }) Host.Set(window, f, Part<Text>(f));
                Host.Set(window, "MensajeInput", Part<InputField>("input"));
                Host.Set(window, "VentanaChat", new GameObject("ventana"));
                var row = Part<BotonAmigo>("fila");
                row.NOTIFI = Part<MaterialVectorIcon>("notifi", row.transform); row.StatusImg = Part<MaterialVectorIcon>("status", row.transform);
                foreach (var f in new[] { "NombreTx", "SalaTx", "StatusTexto" }) Host.Set(row, f, Part<Text>(f, row.transform));
                row.bottonNoAmigo = new GameObject("noAmigo"); row.bottonNoAmigo.SetActive(false);
                Host.Set(row, "BotonIr", new GameObject("ir")); Host.Set(row, "padreChat", window);
                chat = Part<Chat>("CHAT");
                Host.Set(window, "Padre", chat);
                Host.Set(chat, "BotonAmigoPrefab", row); Host.Set(chat, "RutaAmigos", new GameObject("lista").transform);
                chat.VentanaIr = new GameObject("VentanaIr"); chat.VentanaIr.SetActive(false);
                chat.PadreIr = Part<IrRoom>("IrRoom"); chat.PadreIr.ContadorPlayers = Part<Text>("contador");
            });
            return (chat, window);
        }

        static BotonAmigo Row(Chat chat, string name) =>
            Host.Get<Transform>(chat, "RutaAmigos").GetComponentsInChildren<BotonAmigo>().FirstOrDefault(r => r.Nombre == name);

        [Fact]
        public void FriendsAreListedWithMapAndStatusAndGoToRoomShowsItsPlayersThenLoadsTheMap()
        {
            var ana = new Friend("Ana", "ROOMA#Playa");
            PhotonNetwork.AddPlayer("Ana", "ROOMA", new RoomOptions { MaxPlayers = 15 });
            var (chat, _) = LayChat("Ana", "Beto");
            Assert.True(Host.RunUntil(() => Row(chat, "Ana") != null && Row(chat, "Beto") != null));
            var a = Row(chat, "Ana");
            Assert.Equal(new[] { "Playa", "ONLINE" }, new[] { Shown(a, "SalaTx"), Shown(a, "StatusTexto") });
            Assert.Equal("OFFLINE", Shown(Row(chat, "Beto"), "StatusTexto"));
            Assert.False(Host.Get<GameObject>(Row(chat, "Beto"), "BotonIr").activeSelf);

            a.SeleccionarIr();
            Assert.True(chat.VentanaIr.activeSelf);
            Assert.Equal("1/15", chat.PadreIr.ContadorPlayers.text);
            Host.Scenes.Add("Playa");
            chat.PadreIr.Seleccionar();
            Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Playa"));
            Assert.Equal("ROOMA", PlayerPrefs.GetString("IrRoom"));
        }

        [Fact]
        public void PrivateMessagesShowInTheWindowAndStayOnceInTheFriendsRow()
        {
            var ana = new Friend("Ana", null);
            var (chat, window) = LayChat("Ana");
            Assert.True(Host.RunUntil(() => Row(chat, "Ana") != null));
            ana.Client.SendPrivateMessage("Juan", "hola", false);
            var a = Row(chat, "Ana");
            Assert.True(Host.RunUntil(() => a.TextChat == "Ana:hola\n"));
            Assert.Equal(Color.red, a.NOTIFI.color);
            a.Seleccionar();
            Assert.Equal("Ana:hola\n", Shown(window, "ChatTexto"));
            Assert.Equal(Color.black, a.NOTIFI.color);
            Host.Get<InputField>(window, "MensajeInput").text = "que tal";
            window.EnviarMensaje();
            Host.Frames(3);
            ana.Client.Service();
            Assert.Equal(new[] { "Ana:hola", "Juan:que tal" }, ana.Got);
            Assert.Equal("Ana:hola\nJuan:que tal\n", a.TextChat);
        }

        [Fact]
        public void AStrangersMessageOffersToAddThemAsAFriend()
        {
            var carla = new Friend("Carla", "X#Bosque");
            var (chat, _) = LayChat();
            Host.Frames(3);
            carla.Client.SendPrivateMessage("Juan", "hi", false);
            Assert.True(Host.RunUntil(() => Row(chat, "Carla") != null));
            var c = Row(chat, "Carla");
            Assert.True(c.bottonNoAmigo.activeSelf);
            c.SeleccionarAgregarAmigo();
            Assert.True(Host.RunUntil(() => Shown(c, "SalaTx") == "Bosque"));
            Assert.False(c.bottonNoAmigo.activeSelf);
        }

        [Fact]
        public void PublicChatSendsTheLineToAllWithABubbleAndRefusesLongMessages()
        {
            PlayerPrefs.SetString("Username", "Juan");
            PlayerPrefs.SetInt("Idioma", 1);
            var plate = Plate();
            var spawner = Part<SpawnerJugador>("Spawner"); spawner.gameObject.SetActive(false);
            spawner.EsteJugador = plate.gameObject;
            var chat = Lay<ChatPublico>(c => { c.TextoPadre = Part<Text>("log"); c.TextoMensaje = Part<InputField>("msg"); Host.Set(c, "Padre", spawner); });
            chat.gameObject.AddComponent<PhotonView>();
            Host.Set(chat, "PV", chat.GetComponent<PhotonView>());
            Host.Frame();
            Assert.Contains("Bienvenido", chat.TextoPadre.text);
            chat.TextoMensaje.text = "hola <b>";
            chat.Emoji(":)");
            chat.EnviarMensaje();
            Assert.EndsWith("\n<color=aqua>Juan</color>: hola  b  :)", chat.TextoPadre.text);
            Assert.Equal("hola <b> :)", Host.Get<Text>(plate, "TextoBubble").text);
            Assert.Equal("", chat.TextoMensaje.text);
            chat.TextoMensaje.text = new string('a', 251);
            chat.EnviarMensaje();
            Assert.EndsWith("Sistema: Mensaje Excedido</color></size>", chat.TextoPadre.text);
        }

    }
}
