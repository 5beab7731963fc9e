// Stand-in for Photon PUN classic (1.x): PhotonNetwork with an in-process "server". Rooms live in the process,
// each seen only by clients connected with the app version of the client that opened it;
// connecting and room operations answer on a later frame (through the services' answer queue), and the
// callbacks go by name to every MonoBehaviour of the active objects, with or without their parameters.
// No remote client exists: RPCs to Others go nowhere. AddPlayer/InstantiateAs/RpcFromOther are the host's part (other clients).
using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Imitates PUN classic's PhotonNetwork inside one process: static rooms, players and spawned
/// objects that Host.Resetting clears, with answers queued through Later, which a Disconnect
/// cancels by bumping the epoch. Spawn stands in for network instantiation, and Execute dispatches
/// RPCs by reflection.
/// </summary>
public enum ClientState { PeerCreated, ConnectingToMasterserver, ConnectedToMaster, JoinedLobby, Joining, Joined, Disconnected }
public enum PhotonLogLevel { ErrorsOnly, Informational, Full }
public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }

public static class PhotonNetwork
{
    static readonly List<Room> s_rooms = new List<Room>();
    static readonly List<GameObject> s_instantiated = new List<GameObject>();
    static int s_epoch;
    static string s_version; // the app version connected with: only its rooms are seen

    public static PhotonPlayer player { get; private set; }
    public static Room room { get; private set; }
    public static ClientState connectionStateDetailed { get; private set; }
    public static bool autoJoinLobby, automaticallySyncScene;
    public static int sendRate, sendRateOnSerialize;
    public static PhotonLogLevel logLevel;
    public static bool inRoom => room != null;
    public static bool isMasterClient => room != null && room.m_players[0] == player;
    public static string playerName { get => player.m_name; set => player.m_name = value ?? ""; }

    static PhotonNetwork() { Host.Resetting += Reset; Reset(); }
    static void Reset()
    {
        s_rooms.Clear(); s_instantiated.Clear();
        player = new PhotonPlayer(""); room = null; s_version = null; connectionStateDetailed = ClientState.PeerCreated;
        autoJoinLobby = true; automaticallySyncScene = false; sendRate = 20; sendRateOnSerialize = 10; logLevel = PhotonLogLevel.ErrorsOnly;
    }

    // ---- the frame loop and the callbacks ----
    // Answered on a later frame through the services' answer queue; a disconnect drops what was pending.
    static void Later(Action act)
    {
        int epoch = s_epoch;
        StandIns.Later.Post(() => { if (epoch == s_epoch) act(); });
    }
    /// <summary>Calls the named callback on every MonoBehaviour of the active objects, as PUN classic does.</summary>
    internal static void Send(string callback, params object[] args)
    {
        foreach (var mb in Object.FindObjectsOfType<UnityEngine.MonoBehaviour>())
            if (mb != null) Engine.CallMessage(mb, callback, args);
    }
    static object[] CodeAndMsg(short code, string msg) => new object[] { new object[] { code, msg } };

    // ---- connection ----
    public static void ConnectUsingSettings(string gameVersion)
    {
        if (connectionStateDetailed != ClientState.PeerCreated && connectionStateDetailed != ClientState.Disconnected)
        {
            Debug.LogWarning("ConnectUsingSettings() failed. Can only connect while in state 'Disconnected'. Current state: " + connectionStateDetailed);
            return;
        }
        connectionStateDetailed = ClientState.ConnectingToMasterserver;
        s_version = gameVersion;
        Later(() =>
        {
            connectionStateDetailed = autoJoinLobby ? ClientState.JoinedLobby : ClientState.ConnectedToMaster;
            Send(autoJoinLobby ? "OnJoinedLobby" : "OnConnectedToMaster");
        });
    }
    public static void Disconnect()
    {
        if (connectionStateDetailed == ClientState.PeerCreated || connectionStateDetailed == ClientState.Disconnected) return;
        s_epoch++;
        LeaveRoomLocally();
        connectionStateDetailed = ClientState.Disconnected;
        Later(() => Send("OnDisconnectedFromPhoton"));
    }
    /// <summary>Leaves the room (its own networked objects go); back on the master server, OnLeftRoom is answered on a later frame.</summary>
    public static bool LeaveRoom()
    {
        if (room == null) return false;
        LeaveRoomLocally();
        connectionStateDetailed = ClientState.Joining;
        Later(() => { connectionStateDetailed = autoJoinLobby ? ClientState.JoinedLobby : ClientState.ConnectedToMaster; Send("OnLeftRoom"); });
        return true;
    }
    static void LeaveRoomLocally()
    {
        if (room == null) return;
        foreach (var go in s_instantiated) if (go != null) Object.Destroy(go);
        s_instantiated.Clear();
        room.m_players.Remove(player);
        if (room.m_players.Count == 0) s_rooms.Remove(room);
        room = null;
    }

    // ---- rooms ----
    public static RoomInfo[] GetRoomList() => Pool(s_version).ToArray<RoomInfo>();

    static bool ReadyForRoom(string op)
    {
        if (connectionStateDetailed == ClientState.JoinedLobby || connectionStateDetailed == ClientState.ConnectedToMaster) return true;
        Debug.LogError(op + " failed. Client is not on Master Server or not yet ready to call operations. Wait for callback: OnJoinedLobby or OnConnectedToMaster.");
        return false;
    }
    static void Operation(string op, Action onServer)
    {
        if (!ReadyForRoom(op)) return;
        var was = connectionStateDetailed;
        connectionStateDetailed = ClientState.Joining;
        Later(() => { connectionStateDetailed = was; onServer(); });
    }
    static IEnumerable<Room> Pool(string version) => s_rooms.Where(r => r.m_version == version);
    static Room Find(string name, string version) => Pool(version).FirstOrDefault(r => r.Name == name);
    static bool HasRoomFor(Room r) => r.MaxPlayers == 0 || r.PlayerCount < r.MaxPlayers;

    public static void JoinRandomRoom() => JoinRandomRoom(null, 0);
    public static void JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers) => Operation("JoinRandomRoom", () =>
    {
        var r = Pool(s_version).FirstOrDefault(x => HasRoomFor(x) && (expectedMaxPlayers == 0 || x.MaxPlayers == expectedMaxPlayers)
            && (expectedCustomRoomProperties == null || expectedCustomRoomProperties.All(p => x.m_lobbyProps.Contains(p.Key) && Equals(x.CustomProperties[p.Key], p.Value))));
        if (r == null) Send("OnPhotonRandomJoinFailed", CodeAndMsg(32760, "No match found"));
        else Enter(r, false);
    });
    public static void JoinRoom(string roomName) => Operation("JoinRoom", () =>
    {
        var r = Find(roomName, s_version);
        if (r == null) Send("OnPhotonJoinRoomFailed", CodeAndMsg(32758, "Game does not exist"));
        else if (!HasRoomFor(r)) Send("OnPhotonJoinRoomFailed", CodeAndMsg(32765, "Game full"));
        else Enter(r, false);
    });
    public static void CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby) => Operation("CreateRoom", () =>
    {
        if (roomName != null && Find(roomName, s_version) != null) Send("OnPhotonCreateRoomFailed", CodeAndMsg(32766, "A game with the specified id already exist."));
        else Enter(Open(roomName ?? Guid.NewGuid().ToString(), roomOptions, s_version), true);
    });
    public static void JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby) => Operation("JoinOrCreateRoom", () =>
    {
        var r = Find(roomName, s_version);
        if (r != null && !HasRoomFor(r)) Send("OnPhotonJoinRoomFailed", CodeAndMsg(32765, "Game full"));
        else Enter(r ?? Open(roomName, roomOptions, s_version), r == null);
    });
    static Room Open(string name, RoomOptions options, string version)
    {
        var r = new Room(name, options ?? new RoomOptions()) { m_version = version };
        s_rooms.Add(r);
        return r;
    }
    static void Enter(Room r, bool created)
    {
        r.m_players.Add(player);
        player.ID = ++r.m_lastActor;
        room = r;
        connectionStateDetailed = ClientState.Joined;
        if (created) Send("OnCreatedRoom");
        Send("OnJoinedRoom");
    }

    /// <summary>
    /// Loads the scene on this client only, and automaticallySyncScene is ignored here; PUN with
    /// that flag set also makes the room's other clients load the same level.
    /// </summary>
    public static void LoadLevel(string levelName) => UnityEngine.SceneManagement.SceneManager.LoadScene(levelName);

    // ---- networked objects ----
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group) => Spawn(player, prefabName, position, rotation);
    /// <summary>
    /// The group and data arguments are ignored in this stub, while PUN hands data to the new
    /// object's PhotonView as its instantiation data.
    /// </summary>
    public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data = null)
    {
        if (!isMasterClient) { Debug.LogError("Failed to InstantiateSceneObject prefab: " + prefabName + ". Client is not the MasterClient in this room."); return null; }
        return Spawn(null, prefabName, position, rotation);
    }
    static GameObject Spawn(PhotonPlayer owner, string prefabName, Vector3 position, Quaternion rotation)
    {
        if (room == null) { Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Client should be in a room. Current connectionStateDetailed: " + connectionStateDetailed); return null; }
        // This stub does not require a PhotonView on the prefab; PUN logs an error and
        // instantiates nothing when the prefab has none.
        var prefab = Resources.Load<GameObject>(prefabName);
        if (prefab == null) { Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Verify the Prefab is in a Resources folder (and not in a subfolder)"); return null; }
        // The owner is set on the prefab's views while it is copied, so the copies' Awake already sees it.
        var views = prefab.GetComponentsInChildren<PhotonView>(true);
        foreach (var v in views) v.m_owner = owner;
        var go = Object.Instantiate(prefab, position, rotation);
        foreach (var v in views) v.m_owner = null;
        s_instantiated.RemoveAll(g => g == null);
        s_instantiated.Add(go);
        return go;
    }
    public static void Destroy(GameObject targetGo)
    {
        var view = targetGo.GetComponent<PhotonView>();
        if (view == null || !view.isMine) { Debug.LogError("Failed to 'network-remove' GameObject. Client is neither owner nor masterClient taking over for owner who left: " + targetGo.name); return; }
        s_instantiated.Remove(targetGo);
        Object.Destroy(targetGo);
    }
    public static void DestroyAll()
    {
        if (!isMasterClient) { Debug.LogError("Couldn't call DestroyAll() as only the master client is allowed to call this."); return; }
        foreach (var go in s_instantiated) if (go != null) Object.Destroy(go);
        s_instantiated.Clear();
    }

    // ---- RPC ----
    internal static void RPC(PhotonView view, string methodName, PhotonTargets target, object[] parameters)
    {
        if (room == null) { Debug.LogWarning("RPCs can only be sent in rooms. Call of \"" + methodName + "\" gets executed locally only, if at all."); return; }
        switch (target)
        {
            case PhotonTargets.All: case PhotonTargets.AllBuffered: Execute(view, methodName, parameters); break;
            case PhotonTargets.AllViaServer: case PhotonTargets.AllBufferedViaServer: Later(() => { if (view != null) Execute(view, methodName, parameters); }); break;
            case PhotonTargets.MasterClient: if (isMasterClient) Execute(view, methodName, parameters); break;
        }
    }
    static void Execute(PhotonView view, string methodName, object[] args)
    {
        args = args ?? new object[0];
        bool found = false;
        var run = new HashSet<(object, System.Reflection.MethodInfo)>(); // an override runs once, not once per declaration
        foreach (var mb in view.GetComponents<UnityEngine.MonoBehaviour>())
            for (var t = mb.GetType(); t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (m.Name != methodName || !m.IsDefined(typeof(PunRPC), true)) continue;
                    var ps = m.GetParameters();
                    // A method matches only when its parameter count equals the argument count. So
                    // an RPC method whose last parameter is a PhotonMessageInfo never runs in this
                    // stub, while PUN accepts that extra parameter and fills it in.
                    if (ps.Length != args.Length || ps.Where((p, i) => args[i] == null ? p.ParameterType.IsValueType : !p.ParameterType.IsInstanceOfType(args[i])).Any()) continue;
                    found = true;
                    if (!run.Add((mb, m.GetBaseDefinition()))) continue;
                    try { m.Invoke(mb, args); }
                    catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
                }
        if (!found)
            Debug.LogError("PhotonView on " + view.name + " has no method \"" + methodName + "\" marked with the [PunRPC](C#) property that takes " + args.Length + " argument(s): "
                + string.Join(",", args.Select(a => a == null ? "null" : a.GetType().Name)));
    }

    // ---- stand-in only: other clients on the in-process server (the host's part) ----
    /// <summary>Another client, connected with app version <paramref name="version"/> (by default this client's), joins a room:
    /// the current one, or the named one of that version (opened with <paramref name="options"/> when missing).</summary>
    public static PhotonPlayer AddPlayer(string nickName, string roomName = null, RoomOptions options = null, string version = null)
    {
        version = version ?? s_version;
        var r = roomName == null ? room : Find(roomName, version) ?? Open(roomName, options, version);
        var p = new PhotonPlayer(nickName) { ID = ++r.m_lastActor };
        r.m_players.Add(p);
        if (r == room) Send("OnPhotonPlayerConnected", p);
        return p;
    }
    /// <summary>What another client's PhotonNetwork.Instantiate makes appear here: an object owned by that player.</summary>
    public static GameObject InstantiateAs(PhotonPlayer owner, string prefabName, Vector3 position, Quaternion rotation) => Spawn(owner, prefabName, position, rotation);
    /// <summary>What another client's RPC call on <paramref name="view"/> runs here: all but a call to the master client, which
    /// runs only where this client is the master.</summary>
    public static void RpcFromOther(PhotonView view, string methodName, PhotonTargets target, params object[] parameters)
    {
        if (target != PhotonTargets.MasterClient || isMasterClient) Execute(view, methodName, parameters);
    }
}
