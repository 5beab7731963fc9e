/*
 * Connects the local player to Photon, joins or creates a room for the current scene and spawns
 * the player's networked character. Awake marks private and clan scenes. Start disconnects, waits,
 * then reconnects with a version string that keeps public, private and clan players apart. The
 * connection callbacks call CrearSala, which joins a random room filtered by map, a friend's room
 * or a named private room, and join failures fall back to creating a room. OnJoinedRoom calls
 * IniciarJoin, which spawns the stored character and hooks vehicles, camera, voice, chat,
 * interaction kits, bots and accessories to it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class SpawnerJugador : Photon.MonoBehaviour
{
    //Prefabs a spawnear 
    [SerializeField]
    private GameObject[] JugadoresNomal;
    /// <summary>
    /// IniciarJoin picks from JugadoresNomal when the stored Personaje starts with "0" and from
    /// this array when it starts with "1"; the number after the dash is the index.
    /// </summary>
    [SerializeField]
    private GameObject[] JugadoresLegendarios;
    //Hace referencia al personaje en este usuario
    public GameObject EsteJugador;
    //Posicion de spawn del personaje
    public Transform PosicionSpawn;
    //mapa de hoy
    [SerializeField]
    private string Mapa;
    //Ventana que muetra capa de cargar
    [SerializeField]
    private GameObject VentanaCargando;
    //Ventana que dice mientras se conecta a la sala
    [SerializeField]
    private UnityEngine.UI.Text Texting;
    /// <summary>
    /// Icon1 shows during the connecting step, and Icon2 replaces it once room selection starts.
    /// </summary>
    [SerializeField]
    private GameObject Icon1;
    [SerializeField]
    private GameObject Icon2;
    //Padre chat muestra chat al personaje
    public Chat PadreChat;
    //bool de error de amigo 
    public bool  ErrorAmigo;
    //script de audio de personajes
    public ExitGames.Demos.DemoPunVoice.PushToTalkScript PadreAudio;
    //ventana de reconectar
    [SerializeField]
    private GameObject VentanaDisconect;
    //script de interaction
    public HellTap.InteractionKit.InteractionKit PadreKit;
    /// <summary>
    /// Both kits are started by IniciarJoin only after the character exists.
    /// </summary>
    public HellTap.InteractionKit.InteractionKitGUI PadreKit2;
    //Bool es privada el room
    public bool privateRoom;
    //Canvas safe zone
    [SerializeField]
    private Canvas PadreCanvasSSS;
    [SerializeField]
    private MenuGrafico PadreGrafico;
    //Script padre que controla los bots activos
    public SpawnBot[] PadreBots;
    //GameObject audio del personaje y mis personaje
    public GameObject AudioVoice;
    public Transform RutaVoice;
    //GameObject que guarda el interaction kit object
    [SerializeField]
    private GameObject InteractionKitObject;
    //ventana error ir amigo
    [SerializeField]
    private GameObject VentanaErrorIrAmigo;
    //Por si tiene room privada de clan
    public bool PrivateRoomClan;
    //Room amigo
    public string RoomAmigo = string.Empty;
    /// <summary>
    /// One generator is shared across calls, so names made in quick succession do not come from
    /// identically seeded instances.
    /// </summary>
    private static System.Random random = new System.Random();
    /// <summary>
    /// Repeats the 36-character alphabet length times and picks one random character from each
    /// copy; CreateRoom uses length 8, for example "Q7XK2M0A".
    /// </summary>
    public static string RandomString(int length)
    {
        return new string(Enumerable.Repeat("ABCDEFGHIJKLMNOPQRSTUVWXYZ1234567890", length)
          .Select(s => s[random.Next(s.Length)]).ToArray());
    }
    // Use this for initialization
    private void Awake()
    {
        // Photon sends 8 packets per second and serializes observed views 4 times per second.
        PhotonNetwork.sendRate = 8;
        PhotonNetwork.sendRateOnSerialize = 4;
        // This runs in Awake so the flags are set before Start chooses the connection version;
        // three scenes make the room private, and only ClanHouse also sets PrivateRoomClan.
        if (Application.loadedLevelName == "IrCasaAmigo")
        {
            privateRoom = true;
        }
        if (Application.loadedLevelName == "Private Room")
        {
            privateRoom = true;
        }
        if (Application.loadedLevelName == "ClanHouse")
        {
            privateRoom = true;
            PrivateRoomClan = true;
        }
    }
    
    public void Reconectar()
    {
    }
    //Cuando se pierda la conexion a mitad despues de conectar
    public virtual void OnDisconnectedFromPhoton()
    {
        // The window stays up until the player calls ReloguearEscena.
        VentanaDisconect.SetActive(true);
    }
    //Reconectar al personaje relogueando escena
    public void ReloguearEscena()
    {
        // Reloading runs Start again, which disconnects and reconnects from the beginning.
        Application.LoadLevel(Application.loadedLevelName);
    }
    /// <summary>
    /// Either this callback or OnJoinedLobby starts room selection and moves the icons to the room
    /// step.
    /// </summary>
    public virtual void OnConnectedToMaster()
    {
        CrearSala();
        Icon1.SetActive(false);
        Icon2.SetActive(true);
        Texting.text = "Creating Room";
    }
    public virtual void OnJoinedLobby()
    {
        CrearSala();
        Icon1.SetActive(false);
        Icon2.SetActive(true);
        Texting.text = "Creating Room";
    }
    private void CrearPrivada()
    {
        
    }
    /// <summary>
    /// No random room matched the map and player limit, so a new one is created with an 8-character
    /// random name, with Mapa stored as a room property that lobby filters can see. Asia rooms hold
    /// 25 players and others 15, the same limits CrearSala passes to JoinRandomRoom.
    /// </summary>
    public virtual void OnPhotonRandomJoinFailed()
    {
        if (Application.loadedLevelName != "Asia")
        {
            ExitGames.Client.Photon.Hashtable nombreRoom = new ExitGames.Client.Photon.Hashtable();
            nombreRoom[PropiedadesSala.Mapa] = Mapa;
            string[] roomPropsInLobby = { PropiedadesSala.Mapa };

            PhotonNetwork.CreateRoom(RandomString(8), new RoomOptions() { MaxPlayers = 15, CleanupCacheOnLeave = true, CustomRoomProperties = nombreRoom, CustomRoomPropertiesForLobby = roomPropsInLobby }, null);
        }
        else
        {
            
            ExitGames.Client.Photon.Hashtable nombreRoom = new ExitGames.Client.Photon.Hashtable();
            nombreRoom[PropiedadesSala.Mapa] = Mapa;
            string[] roomPropsInLobby = { PropiedadesSala.Mapa };

            PhotonNetwork.CreateRoom(RandomString(8), new RoomOptions() { MaxPlayers = 25, CleanupCacheOnLeave = true, CustomRoomProperties = nombreRoom, CustomRoomPropertiesForLobby = roomPropsInLobby }, null);
        }
    }
    
    public void OnJoinedRoom()
    {
        IniciarJoin(false);
    }
    /// <summary>
    /// With Des true, the character's seventh child is destroyed instead of feeding AudioVoice and
    /// the voice recorder, and bots are not loaded.
    /// </summary>
    public void IniciarJoin(bool Des)
    {
       
        string Personaje = PlayerPrefs.GetString("Personaje");
        // Personaje has the form "group-index"; for example "1-4" spawns JugadoresLegendarios[4],
        // and the index part has to parse as an integer.
        string[] Variables = Personaje.Split('-');
        if (Variables[0] == "0")
        {
            string allowedChars = "0123456789aAbBcCdDeEfFgGhHiIjJkKlLmMnNoOpPqQrRsStTuUvVwWxXyYzZ";
            string Name = PlayerPrefs.GetString("Username");
            Debug.Log(Name.Length);
            // Each character outside letters and digits is replaced by a dash, together with every
            // other copy of it; "Ana María" becomes "Ana-Mar-a". Replace keeps the length, so the
            // index stays valid.
            for (int I = 0; I < Name.Length; I++)
            {
                if (!allowedChars.Contains(Name[I].ToString()))
                {
                    Name = Name.Replace(Name[I].ToString(), "-");
                }
            }
            PhotonNetwork.playerName = Name;
            // Instantiating by prefab name through Photon makes every client create the same
            // character.
            EsteJugador = PhotonNetwork.Instantiate(JugadoresNomal[int.Parse(Variables[1])].name, PosicionSpawn.position, PosicionSpawn.rotation, 0);
            EsteJugador.name = PhotonNetwork.playerName;
            // ChangeLayers moves the whole spawned hierarchy onto the Personaje layer.
            ChangeLayers(EsteJugador, "Personaje");
        }
        if (Variables[0] == "1")
        {
            string allowedChars = "0123456789aAbBcCdDeEfFgGhHiIjJkKlLmMnNoOpPqQrRsStTuUvVwWxXyYzZ";
            string Name = PlayerPrefs.GetString("Username");
            Debug.Log(Name.Length);
            for (int I = 0; I < Name.Length; I++)
            {
                if (!allowedChars.Contains(Name[I].ToString()))
                {
                    Name = Name.Replace(Name[I].ToString(), "-");
                }
            }
            PhotonNetwork.playerName = Name;

            EsteJugador = PhotonNetwork.Instantiate(JugadoresLegendarios[int.Parse(Variables[1])].name, PosicionSpawn.position, PosicionSpawn.rotation, 0);
            EsteJugador.name = PhotonNetwork.playerName;
            ChangeLayers(EsteJugador, "Personaje");
        }
        // Every vehicle manager and passenger in the scene is pointed at the local character, its
        // PhotonView and its bl_PlayerCar.
        bl_VehicleManager[] Players = FindObjectsOfType<bl_VehicleManager>();
        for (int i = 0; i < Players.Length; i++)
        {
            Players[i].Player = EsteJugador;
            Players[i].LocalPlayerView = EsteJugador.GetComponent<PhotonView>();
        }
        bl_Passenger[] Pas = FindObjectsOfType<bl_Passenger>();
        for (int i = 0; i < Pas.Length; i++)
        {
            Pas[i].Player = EsteJugador;
            Pas[i].LocalPlayerView = EsteJugador.GetComponent<PhotonView>();
            Pas[i].PlayerCar = EsteJugador.GetComponent<bl_PlayerCar>();
        }
        EsteJugador.GetComponent<Accesorios>().PV = EsteJugador.GetComponent<PhotonView>();
        // The canvas renders through the camera four levels down the first-child chain, so the
        // prefab's child order has to stay fixed.
        PadreCanvasSSS.worldCamera = EsteJugador.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<Camera>();
        if (!Des)
        {
            // The seventh child is the voice object; PadreAudio later takes its
            // PhotonVoiceRecorder.
            AudioVoice = EsteJugador.transform.GetChild(6).gameObject;
        }
        else
        {
            Destroy(EsteJugador.transform.GetChild(6).gameObject);
        }
        VentanaCargando.SetActive(false);
        if (!Des)
        {
            PadreAudio.rec = EsteJugador.transform.GetChild(6).GetComponent<PhotonVoiceRecorder>();
        }
        //El chat es el objeto "CHAT" que viene de menu2
        if (PadreChat == null)
        {
            // A lookup happens only when nothing is assigned in the Inspector; the chat then
            // receives the map name.
            PadreChat = GameObject.Find("CHAT").GetComponent<Chat>();
        }
        if (PadreChat != null)
        {
            PadreChat.CambiarEstado(Mapa);
        }
        
        // The interaction kit object is activated before both kits and the graphics menu are
        // started.
        InteractionKitObject.SetActive(true);
        PadreKit.Iniciar();
        PadreKit2.Iniciar();
        PadreGrafico.Inicio();
        EsteJugador.GetComponent<portalCreate>().ActualizarImagenPerfil(PlayerPrefs.GetString("UrlImagen"));
        if (!Des)
        {
            // Only the master client loads bots, so they are created once per room rather than
            // once per player.
            PadreBots = FindObjectsOfType<SpawnBot>();
            for (int i = 0; i < PadreBots.Length; i++)
            {
                if (PhotonNetwork.isMasterClient && PadreBots[i] != null)
                {
                    PadreBots[i].CargarBots();
                }
            }
        }
        // Each empty accessory slot becomes "-1", and the four are joined in the order head, back,
        // right hand, left hand; a head item 3 alone gives "3|-1|-1|-1".
        string Cabeza = PlayerPrefs.GetString("Cabeza");
        string Espalda = PlayerPrefs.GetString("Espalda");
        string RightHand = PlayerPrefs.GetString("RightHand");
        string LeftHand = PlayerPrefs.GetString("LeftHand");
        if (Cabeza == string.Empty || Cabeza == null)
        {
            Cabeza = "-1";
        }
        if (Espalda == string.Empty || Espalda == null)
        {
            Espalda = "-1";
        }
        if (RightHand == string.Empty || RightHand == null)
        {
            RightHand = "-1";
        }
        if (LeftHand == string.Empty || LeftHand == null)
        {
            LeftHand = "-1";
        }
        string Datos = (Cabeza + "|" + Espalda + "|" + RightHand + "|" + LeftHand);
        Debug.Log("DATOS DE INICIOOOOOOOOOO " + Datos);
        EsteJugador.GetComponent<Accesorios>().RecibirNumeradorInicio(Datos);
    }
    //Mandar las layers de spawn
    public void ChangeLayers(GameObject go, string name)
    {
        // Converts the layer name to its index and applies it to the hierarchy.
        ChangeLayers(go, LayerMask.NameToLayer(name));
    }
    public void ChangeLayers(GameObject go, int layer)
    {
        // Sets the layer on go and then, depth-first, on each child, so every descendant ends up
        // on the same layer.
        go.layer = layer;
        foreach (Transform t in go.transform)
        {
            ChangeLayers(t.gameObject, layer);
        }
    }
    /// <summary>
    /// Public scenes join the friend room in RoomAmigo or, when it is empty, a random room matching
    /// Mapa; private scenes join or create the room named by SalaPrivadaNombre.
    /// </summary>
    public void CrearSala()
    {
        if (!privateRoom)
        {
            // After a failed friend join, the target is cleared so this retry goes to a random
            // room.
            if (ErrorAmigo)
            {
                RoomAmigo = "";
                PlayerPrefs.SetString("IrRoom", "");

            }
            if (RoomAmigo == "")
            {
                if (Application.loadedLevelName != "Asia")
                {
                    // The limit of 15 matches the rooms that OnPhotonRandomJoinFailed creates
                    // outside Asia, so random joins can find them.
                    PhotonNetwork.JoinRandomRoom(

                    new ExitGames.Client.Photon.Hashtable { { PropiedadesSala.Mapa, Mapa } }, 15);
                }
                else
                {
                    PhotonNetwork.JoinRandomRoom(

                new ExitGames.Client.Photon.Hashtable { { PropiedadesSala.Mapa, Mapa } }, 25);
                }
            }
            else if (RoomAmigo != "")
            {
                PhotonNetwork.JoinRoom(RoomAmigo);
                // IrRoom is cleared so the next scene load does not target the same friend room.
                PlayerPrefs.SetString("IrRoom", "");
            }
        }
        else
        {
            ExitGames.Client.Photon.Hashtable nombreRoom = new ExitGames.Client.Photon.Hashtable();
            nombreRoom[PropiedadesSala.Mapa] = Mapa;

            string[] roomPropsInLobby = { PropiedadesSala.Mapa };
            Debug.Log("Creando SALA");
            // Everyone using the same SalaPrivadaNombre ends up in one room, of up to 25 players.
            PhotonNetwork.JoinOrCreateRoom(PlayerPrefs.GetString("SalaPrivadaNombre"), new RoomOptions() { MaxPlayers = 25,CleanupCacheOnLeave = true, CustomRoomProperties = nombreRoom, CustomRoomPropertiesForLobby = roomPropsInLobby }, null);
   
        }

}

/// <summary>
/// When a friend room can't be joined, this shows the error window, sets ErrorAmigo and calls
/// CrearSala again, which now picks a random room. In private scenes the named room is created
/// directly.
/// </summary>
public virtual void OnPhotonJoinRoomFailed()
    {
        Debug.Log("ERROR NO SE UNIO A LA ROOM YA QUE NO EXISTE");
        if (!privateRoom)
        {
            VentanaErrorIrAmigo.SetActive(true);
            ErrorAmigo = true;
            CrearSala();
        }
        else
        {
            ExitGames.Client.Photon.Hashtable nombreRoom = new ExitGames.Client.Photon.Hashtable();
            nombreRoom[PropiedadesSala.Mapa] = Mapa;

            string[] roomPropsInLobby = { PropiedadesSala.Mapa };
            Debug.Log("Creando SALA");
            PhotonNetwork.CreateRoom(PlayerPrefs.GetString("SalaPrivadaNombre"), new RoomOptions() {  MaxPlayers = 25, CleanupCacheOnLeave = true, CustomRoomProperties = nombreRoom, CustomRoomPropertiesForLobby = roomPropsInLobby }, null);
            Debug.Log("Creada");
        }
    }
    /// <summary>
    /// Awake has already set the private flags. Start disconnects first so every scene load begins
    /// a fresh connection, then half a second later connects. The "privada" or guild-name suffix on
    /// the version keeps private and clan players separate from public ones.
    /// </summary>
    IEnumerator Start()
    {
        PlayerPrefs.SetInt("ConObjeto", 0); 
        // The scene name serves both as the room filter property and as the chat state.
        Mapa = Application.loadedLevelName;
        RoomAmigo = PlayerPrefs.GetString("IrRoom");
        VentanaCargando.SetActive(true);
        // The scene needs an object tagged SpawnerPosition.
        PosicionSpawn = GameObject.FindGameObjectWithTag("SpawnerPosition").transform;
        PhotonNetwork.Disconnect();
        // Hides the reconnect window that OnDisconnectedFromPhoton shows.
        VentanaDisconect.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        Icon1.SetActive(true);
        Texting.text = "Connecting ...";
        if (!privateRoom)
        {
            PhotonNetwork.ConnectUsingSettings(PlayerPrefs.GetString("Version"));
        }
        else
        {
            if (!PrivateRoomClan)
            {
                PhotonNetwork.ConnectUsingSettings(PlayerPrefs.GetString("Version") + "privada");
            }
            else
            {
                PhotonNetwork.ConnectUsingSettings(PlayerPrefs.GetString("Version") + PlayerPrefs.GetString("NombreGremio"));
            }
        }

        VentanaDisconect.SetActive(false);
     
        // IniciarJoin reads UrlImagen later to set the character's profile image.
        if (KTAccountManager.isLoggedIn())
        {
            PlayerPrefs.SetString("UrlImagen", KTAccountManager.CurrentAccount().headerUrl);
         
        }
    }
}
/// <summary>
/// Holds the key under which a room's map name is stored and exposed to the lobby.
/// </summary>
public class PropiedadesSala
{
    public const string Mapa = "Mapa"; 

}
