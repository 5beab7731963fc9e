/*
 * Creates private Photon rooms and lists them: CrearMapa opens a 16-player room with lobby-visible
 * properties, ListadoRoomPrivadas rebuilds the button list from rooms with that capacity, and
 * RecibirSala joins one by name. Joining or creating ends in OnJoinedRoom, which loads the school
 * scene, while failures hide the loading indicator.
 */
using UnityEngine;
using UnityEngine.UI;

public class SalaPrivada : Photon.PunBehaviour
{
    #region Crear Sala
    [Header("Crear Sala")]
    [SerializeField] private InputField NombreSalaInput;

    [SerializeField] private Transform RutaMap;
    [SerializeField] private GameObject BotonMap;
    [SerializeField] private GameObject Cargando;
    #endregion


    public void OnPhotonJoinRoomFailed(){
            Cargando.SetActive(false);
    }
    public void OnPhotonCreateRoomFailed(){
            Cargando.SetActive(false);
    }

    public void ListadoRoomPrivadas(){
        // Destroy is deferred to the end of the frame, so childCount and the child indices stay
        // stable while this loop runs.
        for(int i = 0; i<RutaMap.childCount; i++){
            Destroy(RutaMap.GetChild(i).gameObject);
        }


        RoomInfo[] RoomListReal = PhotonNetwork.GetRoomList();

        for(int i = 0; i<RoomListReal.Length; i++){
            // Capacity 16 is what CrearMapa sets, so it marks rooms made that way.
            if(RoomListReal[i].MaxPlayers == 16)
            {
                GameObject temp = Instantiate(BotonMap, RutaMap);
                temp.SetActive(true);
                temp.GetComponent<botonSala>().Padre = this.GetComponent<SalaPrivada>();
                temp.GetComponent<botonSala>().Constructor(RoomListReal[i]);
            }
        }
    }

    public void RecibirSala(RoomInfo Rc){
        PhotonNetwork.JoinRoom(Rc.Name);
        Cargando.SetActive(true);
    }

    public void CrearMapa(){
        if(NombreSalaInput.text == string.Empty || NombreSalaInput.text == null)
        return;
         Cargando.SetActive(true);
        RoomOptions roomOptions = new RoomOptions();
        roomOptions.MaxPlayers = 16;
        roomOptions.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable();
        roomOptions.CustomRoomProperties.Add("NM", "Privada");
        roomOptions.CustomRoomProperties.Add("ID", "3");
        roomOptions.CustomRoomProperties.Add("SV", 1);
        // Listing these keys for the lobby lets them appear in the room list without joining.
        roomOptions.CustomRoomPropertiesForLobby = new string[]{"NM", "ID", "SV"};
        PhotonNetwork.CreateRoom(NombreSalaInput.text,roomOptions, null);

    }



    public override void OnJoinedRoom()
    {
        PhotonNetwork.LoadLevel("SchoolSceneDay");
    }

}
