using System;
using UnityEngine;
using Xunit;

namespace Game.Tests.World
{
    /// <summary>Tests in the Photon world: prefabs by resource name and a room of one's own.</summary>
    public abstract class WorldTest : EngineTest
    {
        /// <summary>A prefab registered under its name, as PhotonNetwork.Instantiate finds it in Resources.</summary>
        protected static GameObject Prefab(string name, params Type[] components)
        {
            var p = Host.MakePrefab(() => new GameObject(name, components));
            Host.RegisterResource(name, p);
            return p;
        }

        /// <summary>Connects and opens a new room, so this player is its master client.</summary>
        protected static void EnterNewRoom(string room = "R1")
        {
            PhotonNetwork.ConnectUsingSettings("1");
            Assert.True(Host.RunUntil(() => PhotonNetwork.connectionStateDetailed == ClientState.JoinedLobby));
            PhotonNetwork.CreateRoom(room, new RoomOptions { MaxPlayers = 4 }, null);
            Assert.True(Host.RunUntil(() => PhotonNetwork.inRoom));
        }
    }
}
