/*
 * Moves a networked player to a fixed exit point when its child collider tagged "trigger" enters
 * this trigger. Only the client whose PhotonView owns that player moves it.
 */
using UnityEngine;

public class TeleporSimple : MonoBehaviour {

    [SerializeField]
    private Transform RutaSalida;

    private void OnTriggerEnter(Collider Col)
    {
        if (Col.tag == "trigger")
        {
            // The tagged collider's parent is taken as the player root and must carry a
            // PhotonView.
            if (Col.transform.parent.GetComponent<PhotonView>().isMine)
            {
                Col.transform.parent.position = RutaSalida.position;
            }
        }
    }
}
