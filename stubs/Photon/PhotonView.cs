// Stand-in for Photon PUN classic (1.x): PhotonView, the Photon.MonoBehaviour / PunBehaviour bases, the PunRPC
// attribute and the stream of OnPhotonSerializeView. A view belongs to the player whose PhotonNetwork.Instantiate
// made it; a view laid in the scene (or made by InstantiateSceneObject) belongs to the room's master client.
using System;
using System.Collections.Generic;

public class PhotonView : Photon.MonoBehaviour
{
    internal PhotonPlayer m_owner;
    /// <summary>The player who instantiated this object; null for a scene object.</summary>
    public PhotonPlayer owner => m_owner;
    public bool isMine => m_owner != null ? m_owner == PhotonNetwork.player : PhotonNetwork.isMasterClient;
    public void RPC(string methodName, PhotonTargets target, params object[] parameters) => PhotonNetwork.RPC(this, methodName, target, parameters);
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public struct PhotonMessageInfo { }

/// <summary>What OnPhotonSerializeView writes (owner) or reads (the others), value by value in order.</summary>
public class PhotonStream
{
    readonly List<object> m_data;
    int m_read;
    public PhotonStream(bool write, object[] incomingData)
    {
        isWriting = write;
        m_data = new List<object>(incomingData ?? new object[0]);
    }
    public bool isWriting { get; }
    public bool isReading => !isWriting;
    public object ReceiveNext() => m_data[m_read++];
    public void Serialize(ref int value) { if (isWriting) m_data.Add(value); else value = (int)ReceiveNext(); }
    public void Serialize(ref float value) { if (isWriting) m_data.Add(value); else value = (float)ReceiveNext(); }
    public object[] ToArray() => m_data.ToArray();
}

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView => GetComponent<PhotonView>();
    }

    /// <summary>The callbacks the project's scripts override; PhotonNetwork calls them by name.</summary>
    public class PunBehaviour : MonoBehaviour
    {
        public virtual void OnJoinedRoom() { }
        public virtual void OnLeftRoom() { }
        public virtual void OnPhotonRandomJoinFailed(object[] codeAndMsg) { }
    }
}
