// Stand-in for Photon PUN classic (1.x): rooms, room options, players and their custom properties, and
// ExitGames' Hashtable (a missing key reads as null). Properties set here are seen at once by this client.
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;

public class RoomInfo
{
    internal readonly List<PhotonPlayer> m_players = new List<PhotonPlayer>();
    internal readonly string[] m_lobbyProps;
    internal int m_lastActor;
    internal string m_version; // the app version of the client that opened it
    internal RoomInfo(string name, RoomOptions options)
    {
        Name = name;
        MaxPlayers = options.MaxPlayers;
        m_lobbyProps = options.CustomRoomPropertiesForLobby ?? new string[0];
        if (options.CustomRoomProperties != null) CustomProperties.Merge(options.CustomRoomProperties);
    }
    public string Name { get; }
    public byte MaxPlayers { get; }
    public int PlayerCount => m_players.Count;
    public Hashtable CustomProperties { get; } = new Hashtable();
    public Hashtable customProperties => CustomProperties;
}

public class Room : RoomInfo
{
    internal Room(string name, RoomOptions options) : base(name, options) { }
    public void SetCustomProperties(Hashtable propertiesToSet) => CustomProperties.Merge(propertiesToSet);
}

public class RoomOptions
{
    public byte MaxPlayers;
    public bool CleanupCacheOnLeave;
    public Hashtable CustomRoomProperties;
    /// <summary>The room properties the lobby shows; JoinRandomRoom matches only these.</summary>
    public string[] CustomRoomPropertiesForLobby;
}

public class TypedLobby { }

public partial class PhotonPlayer
{
    internal int ID = -1;
    internal string m_name;
    internal PhotonPlayer(string name) { m_name = name; }
    public Hashtable CustomProperties { get; } = new Hashtable();
    public Hashtable customProperties => CustomProperties;
    public void SetCustomProperties(Hashtable propertiesToSet) => CustomProperties.Merge(propertiesToSet);
}

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get => TryGetValue(key, out var v) ? v : null;
            set => base[key] = value;
        }
        /// <summary>Sets each key; a null value removes it.</summary>
        internal void Merge(Hashtable other)
        {
            foreach (var p in other.ToArray())
                if (p.Value == null) Remove(p.Key); else base[p.Key] = p.Value;
        }
    }
}
