/*
 * Tests friends, private chat and public chat. Friend simulates a second player who is registered
 * with PlayFab, connected to Photon Chat and following Juan. InPlaya logs Juan in and waits until
 * his player exists in "Playa", and Row finds a friend's row under the "RutaAmigos" transform.
 * Messages reach a Friend only when the test calls Client.Service().
 */
using System.Collections.Generic;
using System.Linq;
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
        /// <summary>Another player, signed up and on Photon Chat with <paramref name="status"/>, following Juan.</summary>
        sealed class Friend : IChatClientListener
        {
            /// <summary>
            /// Friend's ChatClient, pumped by the test with Service() to deliver what Juan sent.
            /// </summary>
            public readonly ChatClient Client;
            /// <summary>
            /// Got records private messages as "sender:message" and status updates as
            /// "user=message".
            /// </summary>
            public readonly List<string> Got = new List<string>();
            public Friend(string name, string status)
            {
                // Registers the player with PlayFab so that she exists there. Both callbacks are
                // null.
                PlayFabClientAPI.RegisterPlayFabUser(new RegisterPlayFabUserRequest { Username = name, Password = "pw" }, null, null);
                Client = new ChatClient(this);
                Client.Connect("", "1", new AuthenticationValues(name));
                // Status 2 with a "room#map" message. Juan's row splits this message, so
                // "ROOMA#Bosque" shows as map "Bosque" with state "ONLINE".
                Client.SetOnlineStatus(2, status);
                // Adding Juan as a friend makes his status updates reach this client.
                Client.AddFriends(new[] { "Juan" });
            }
            public void OnConnected() { }
            public void OnDisconnected() { }
            public void OnPrivateMessage(string sender, object message, string channelName) => Got.Add(sender + ":" + message);
            public void OnStatusUpdate(string user, int status, bool gotMessage, object message) => Got.Add(user + "=" + message);
        }

        /// <summary>Juan, with PlayFab friends <paramref name="friends"/>, logged in on "menu2" and gone into "Playa" with its
        /// map button; the kept "CHAT" object's Chat.</summary>
        static Chat InPlaya(params string[] friends)
        {
            // Logs Juan in with the given PlayFab friends and prepares the "Playa" map layout
            // before loading it.
            LogIn("Juan", friends);
            var m = MapLayout("Playa");
            Lay<LoadLevel>().LoadLev("Playa");
            // The level is entered once the spawner has created Juan's player.
            Assert.True(Host.RunUntil(() => m.Spawner?.EsteJugador != null));
            return GameObject.Find("CHAT").GetComponent<Chat>();
        }

        /// <summary>
        /// Returns null until the row exists, which lets callers poll it with RunUntil.
        /// </summary>
        static BotonAmigo Row(Chat chat, string name) =>
            Host.Get<Transform>(chat, "RutaAmigos").GetComponentsInChildren<BotonAmigo>().FirstOrDefault(r => r.Nombre == name);

        [Fact]
        public void AFriendIsListedWithHerRoomHerMessagesArriveAndGoToRoomJoinsIt()
        {
            var ana = new Friend("Ana", "ROOMA#Bosque");
            // Puts Ana in room ROOMA with up to 15 players, so that Juan can later join it from
            // her row.
            PhotonNetwork.AddPlayer("Ana", "ROOMA", new RoomOptions { MaxPlayers = 15 }, "1");
            var chat = InPlaya("Ana");
            Assert.True(Host.RunUntil(() => Row(chat, "Ana") != null));
            var a = Row(chat, "Ana");
            Assert.Equal(new[] { "Bosque", "ONLINE" }, new[] { Shown(a, "SalaTx"), Shown(a, "StatusTexto") });
            // Juan published his own status as his room name, "#", then "Playa".
            ana.Client.Service();
            Assert.Contains("Juan=" + PhotonNetwork.room.Name + "#Playa", ana.Got);

            // Ana's private message arrives as "Ana:hola" plus a newline in her row's TextChat,
            // and NOTIFI turns red.
            ana.Client.SendPrivateMessage("Juan", "hola", false);
            Assert.True(Host.RunUntil(() => a.TextChat == "Ana:hola\n"));
            Assert.Equal(Color.red, a.NOTIFI.color);
            a.Seleccionar();
            // Selecting the row opens the private window, which shows the same accumulated text.
            var window = Host.Get<ChatPrivado>(a, "padreChat");
            Assert.Equal("Ana:hola\n", Shown(window, "ChatTexto"));
            Host.Get<InputField>(window, "MensajeInput").text = "que tal";
            // Juan's reply reaches Ana and is appended to the row's text after her line.
            window.EnviarMensaje();
            Host.Frames(3);
            ana.Client.Service();
            Assert.Contains("Juan:que tal", ana.Got);
            Assert.Equal("Ana:hola\nJuan:que tal\n", a.TextChat);

            // SeleccionarIr fills the go-to window, whose counter reads "1/15": Ana alone in a
            // room of 15.
            a.SeleccionarIr();
            Assert.Equal("1/15", chat.PadreIr.ContadorPlayers.text);
            var bosque = MapLayout("Bosque");
            // Joining Ana's room loads "Bosque" and brings the room to 2 players.
            chat.PadreIr.Seleccionar();
            Assert.True(Host.RunUntil(() => bosque.Spawner?.EsteJugador != null));
            Assert.Equal("ROOMA", PhotonNetwork.room.Name);
            Assert.Equal(2, PhotonNetwork.room.PlayerCount);
        }

        [Fact]
        public void AStrangersMessageOffersToAddThemAsAFriend()
        {
            // Carla follows Juan, but Juan has no PlayFab friends here.
            var carla = new Friend("Carla", "X#Bosque");
            var chat = InPlaya();
            carla.Client.SendPrivateMessage("Juan", "hi", false);
            Assert.True(Host.RunUntil(() => Row(chat, "Carla") != null));
            var c = Row(chat, "Carla");
            // A stranger's row shows bottonNoAmigo, the add-friend button.
            Assert.True(c.bottonNoAmigo.activeSelf);
            // Adding Carla brings in her status, so her map shows as "Bosque" and the add button
            // hides.
            c.SeleccionarAgregarAmigo();
            Assert.True(Host.RunUntil(() => Shown(c, "SalaTx") == "Bosque"));
            Assert.False(c.bottonNoAmigo.activeSelf);
        }

        [Fact]
        public void PublicChatSendsTheLineToAllWithABubbleAndRefusesLongMessages()
        {
            // Sets the username that prefixes sent lines and the language used for the welcome
            // text.
            PlayerPrefs.SetString("Username", "Juan");
            PlayerPrefs.SetInt("Idioma", 1);
            var plate = Plate();
            // The spawner stays inactive and is only used to point at the plate as Juan's own
            // player.
            var spawner = Part<SpawnerJugador>("Spawner"); spawner.gameObject.SetActive(false);
            spawner.EsteJugador = plate.gameObject;
            var chat = Lay<ChatPublico>(c => { c.TextoPadre = Part<Text>("log"); c.TextoMensaje = Part<InputField>("msg"); Host.Set(c, "Padre", spawner); });
            chat.gameObject.AddComponent<PhotonView>();
            Host.Set(chat, "PV", chat.GetComponent<PhotonView>());
            Host.Frame();
            Assert.Contains("Bienvenido", chat.TextoPadre.text);
            // An emoji is appended after a space, so the message becomes "hola <b> :)".
            chat.TextoMensaje.text = "hola <b>";
            chat.Emoji(":)");
            chat.EnviarMensaje();
            // In the log, '<' and '>' become spaces, giving "hola  b  :)" after Juan's coloured
            // name.
            Assert.EndsWith("\n<color=aqua>Juan</color>: hola  b  :)", chat.TextoPadre.text);
            // The bubble shows the raw text, and the input is then cleared.
            Assert.Equal("hola <b> :)", Host.Get<Text>(plate, "TextoBubble").text);
            Assert.Equal("", chat.TextoMensaje.text);
            // 251 characters are refused, and a system line is added instead.
            chat.TextoMensaje.text = new string('a', 251);
            chat.EnviarMensaje();
            Assert.EndsWith("Sistema: Mensaje Excedido</color></size>", chat.TextoPadre.text);
        }

    }
}
