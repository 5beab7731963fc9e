/*
 * Accion sends an RPC to every client in the room, including the sender, and each client plays the
 * clip once.
 */
using ExitGames.Client.Photon;
using UnityEngine;

public class reproducirSonidoPhoton : MonoBehaviour
{
    [SerializeField] private PhotonView PV;
    [SerializeField] private AudioSource AudioPadre;
    [SerializeField] private AudioClip SoundRc;

    public void Accion() {

        PV.RPC("AccionRecividaSound", PhotonTargets.All); 
    }

    [PunRPC] void AccionRecividaSound() {
        AudioPadre.PlayOneShot(SoundRc);
    }




    

}
