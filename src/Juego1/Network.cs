using System.Collections;
using UnityEngine;

namespace Juego1
{
    public class Network : Photon.PunBehaviour
    {
        bool isConnecting;

        // Esta es la versión del juego.
        // Los jugadores solo se conectarán unos a otros si comparten la misma versión.
        public string gameVersion = "1.0";

        /// <summary>
        /// Room capacity, passed to RoomOptions.MaxPlayers when this client has to create the room.
        /// </summary>
        public byte maxPlayersPerRoom = 6;

        public PhotonLogLevel logLevel = PhotonLogLevel.Informational;

        private void Awake()
        {
            // #Critical
            // No usamos el lobby para nada en esta demo; eso significa que OnJoinedLobby() nunca se llamará.
            PhotonNetwork.autoJoinLobby = false;

            // #Critical
            // Esta rutina sincroniza el nivel entre jugadores a través de la red conectada, usando PhotonNetwork.LoadLevel()
            PhotonNetwork.automaticallySyncScene = false;

            // The scene sync described above is set false, so each client loads "Game" itself in
            // OnJoinedRoom.
            PhotonNetwork.logLevel = logLevel;
        }

        private void Start()
        {
            // Only clients using the same gameVersion string can meet in a room.
            PhotonNetwork.ConnectUsingSettings(gameVersion);
        }

        // ------- Callbacks Photon -------

        /// <summary>
        /// Se llama cuando la aplicación se conecta a los servidores maestros de Photon.
        /// Esta es nuestra oportunidad para configurar e unirnos a una sala.
        /// </summary>
        public virtual void OnConnectedToMaster()
        {
            // No filter is used. If no room is open, OnPhotonRandomJoinFailed creates one.
            PhotonNetwork.JoinRandomRoom();
        }

        public virtual void OnJoinedLobby()
        {
            PhotonNetwork.JoinRandomRoom();
        }

        public override void OnPhotonRandomJoinFailed(object[] codeAndMsg)
        {
            RoomOptions ro = new RoomOptions();
            ro.MaxPlayers = maxPlayersPerRoom;
            // A null name lets the server generate one.
            PhotonNetwork.CreateRoom(null, ro, null);
        }

        public override void OnJoinedRoom()
        {
            ExitGames.Client.Photon.Hashtable hash = new ExitGames.Client.Photon.Hashtable();
            // This marks a fresh join. Jugador.Start reads "NJ" and sets it false.
            hash.Add("NJ", true);
            PhotonNetwork.player.SetCustomProperties(hash);
            // The properties are set before the scene loads, so Jugador can read "NJ" in Start.
            PhotonNetwork.LoadLevel("Game");
        }

    }
}
