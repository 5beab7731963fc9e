/*
 * Shows the live player count of a chosen Photon room and loads a map on request. Iniciar reads
 * the room name from the "IrRoom" preference and starts a poll that rescans the room list every
 * 1.5 seconds, and Seleccionar loads the scene named by "IrMapa".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IrRoom : MonoBehaviour
{
    public Text ContadorPlayers;

    private string RoomTexto;

    [SerializeField] private Button Selec;

    public void Iniciar()
    {
        RoomTexto = PlayerPrefs.GetString("IrRoom");
        StartCoroutine(SalasInfo());
    }

    public void Seleccionar()
    {
        StartCoroutine(CargarEscena(PlayerPrefs.GetString("IrMapa")));
    }
    IEnumerator CargarEscena(string Mapa)
    {
        // Waits two frames before hiding this object and loading the map.
        yield return null;
        yield return null;

        gameObject.SetActive(false);
        Application.LoadLevel(Mapa);
    }

    /// <summary>
    /// Stops the polling loop along with any pending scene load.
    /// </summary>
    public void Salir()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// If no room has a matching name, the counter keeps its previous text.
    /// </summary>
    IEnumerator SalasInfo()
    {
        RoomInfo[] PhotonSalas = PhotonNetwork.GetRoomList();
        for (int I = 0; I < PhotonSalas.Length; I++)
        {
            if (PhotonSalas[I].Name == RoomTexto)
            {
                ContadorPlayers.text = PhotonSalas[I].PlayerCount + "/" + PhotonSalas[I].MaxPlayers;
                break;
            }
        }

        yield return new WaitForSeconds(1.5f);
        // Each pass starts a new coroutine after its wait, so polling runs until Salir or the
        // object stops it.
        StartCoroutine(SalasInfo());
    }
}
