using System.Collections.Generic;
using ExitGames.Client.Photon.Chat;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

/// <summary>
/// Photon Chat client on the "CHAT" object: the PlayFab friends as BotonAmigo rows with their status and
/// "room#map", private messages kept in each friend's row, and the player's own "room#map" status.
/// </summary>
public class Chat : MonoBehaviour, IChatClientListener
{
    public ChatClient chatClient;
    //Ventana ir a la sala de un amigo
    public GameObject VentanaIr;
    public IrRoom PadreIr;
    [SerializeField] private string AppIdChat;
    //Fila de amigo y donde se crean
    [SerializeField] private BotonAmigo BotonAmigoPrefab;
    [SerializeField] private Transform RutaAmigos;
    private Dictionary<string, BotonAmigo> Amigos = new Dictionary<string, BotonAmigo>();
    //"room#mapa" que se publica al conectar
    private string Estado;

    void Update()
    {
        if (chatClient != null)
        {
            chatClient.Service();
        }
    }

    public void OnConnected()
    {
        chatClient.SetOnlineStatus(2, Estado);
        PlayFabClientAPI.GetFriendsList(new GetFriendsListRequest(), result =>
        {
            List<string> nombres = new List<string>();
            for (int i = 0; i < result.Friends.Count; i++)
            {
                Fila(result.Friends[i].Username).PlayFabIdFriend = result.Friends[i].FriendPlayFabId;
                nombres.Add(result.Friends[i].Username);
            }
            chatClient.AddFriends(nombres.ToArray());
        }, error => Debug.LogError(error.GenerateErrorReport()));
    }

    public void OnDisconnected()
    {
    }

    //El mensaje es "room#mapa" cuando el amigo esta en un mapa
    public void OnStatusUpdate(string user, int status, bool gotMessage, object message)
    {
        Fila(user).Constructor(user, gotMessage && message != null ? message.ToString() : string.Empty, status);
    }

    public void OnPrivateMessage(string sender, object message, string channelName)
    {
        //La copia propia ya la guardo ChatPrivado al enviar
        if (sender == chatClient.UserId)
        {
            return;
        }
        if (!Amigos.ContainsKey(sender))
        {
            Fila(sender).Constructor(sender, string.Empty, 2);
            Amigos[sender].NoFriend();
        }
        Amigos[sender].TextChat += sender + ":" + message + "\n";
        Amigos[sender].NOTIFI.color = Color.red;
    }

    //Conecta como el usuario logeado; el estado se publica en OnConnected
    public void CambiarEstado(string mapa)
    {
        Estado = PhotonNetwork.room.Name + "#" + mapa;
        if (chatClient == null || chatClient.UserId != PlayerPrefs.GetString("Username"))
        {
            chatClient = new ChatClient(this);
            chatClient.Connect(AppIdChat, "1.0", new AuthenticationValues(PlayerPrefs.GetString("Username")));
        }
        else
        {
            chatClient.SetOnlineStatus(2, Estado);
        }
    }

    public void AgregarAmigoBoton(string nombre)
    {
        PlayFabClientAPI.AddFriend(new AddFriendRequest { FriendUsername = nombre },
            result => chatClient.AddFriends(new[] { nombre }),
            error => Debug.LogError(error.GenerateErrorReport()));
    }

    private BotonAmigo Fila(string nombre)
    {
        if (!Amigos.ContainsKey(nombre))
        {
            Amigos[nombre] = Instantiate(BotonAmigoPrefab, RutaAmigos);
        }
        return Amigos[nombre];
    }
}
