/*
 * Shows emotes above a networked character. SetEmoji sends the index as an RPC to all clients.
 * Each client's Seteado builds a material from ShaderPoner with that emote's texture, spawns
 * PrfIcon as a child at height PosicionAltura, and plays the emote's clip when ConAudio is set.
 */
using UnityEngine;
[System.Serializable]
public class EmoteNew
{
    public Texture MiTextura;
    public bool ConAudio;
    public AudioClip MiAudio;
}
public class EmotesCharacter : MonoBehaviour
{
    [SerializeField]
    private float PosicionAltura;
    [SerializeField]
    private Shader ShaderPoner;
    [SerializeField]
    GameObject PrfIcon;
    PhotonView PV;
    [SerializeField]
    private System.Collections.Generic.List<EmoteNew> MisEmotes = new System.Collections.Generic.List<EmoteNew>();
    void Start()
    {
        PV = GetComponent<PhotonView>();
    }
    
    public void SetEmoji(int Numerador)
    {
        // PhotonTargets.All includes the sender, so the local client also runs Seteado.
        PV.RPC("Seteado", PhotonTargets.All, Numerador);   
    }

    [PunRPC]
    public void Seteado(int numerador)
    {

        Material matNuevo = new Material(ShaderPoner);
        matNuevo.mainTexture = MisEmotes[numerador].MiTextura;

        GameObject go = Instantiate(PrfIcon, transform);
        go.GetComponent<MeshRenderer>().material = matNuevo;
        go.transform.localPosition = new Vector3(0, PosicionAltura, 0);
        if (MisEmotes[numerador].ConAudio)
        {
            this.GetComponent<AudioSource>().PlayOneShot(MisEmotes[numerador].MiAudio);

        }
    }
}
