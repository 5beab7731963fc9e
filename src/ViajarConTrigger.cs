/*
 * Sends the local player to another scene when their character's trigger collider enters this
 * trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class ViajarConTrigger : MonoBehaviour
{
    [SerializeField]
    private string MapaViajar;
    private void OnTriggerEnter(Collider Col)
    {
        // Only colliders tagged trigger whose parent's PhotonView belongs to this client count, so
        // other players' characters do not move this client.
        if (Col.tag == "trigger" && Col.transform.parent.GetComponent<PhotonView>().isMine)
        {
            StartCoroutine(CargarEscena(MapaViajar));
        }
    }
    IEnumerator CargarEscena(string Mapa)
    {
        // Clears the friend room and map targets, disconnects, waits five frames, then loads
        // MapaViajar.
        PlayerPrefs.SetString("IrRoom", "");
        PlayerPrefs.SetString("IrMapa", "");
        PhotonNetwork.Disconnect();
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        PhotonNetwork.LoadLevel(Mapa);
    }
}
