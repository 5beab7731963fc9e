using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The name plate over a player: guild tag, profile picture downloaded from its URL and the chat bubble.
/// Each change goes to every player through an RPC on the player's PhotonView.
/// </summary>
public class portalCreate : MonoBehaviour
{
    public PhotonView PV;
    [SerializeField] private Text TextoGuild;
    [SerializeField] private Image ImagenPerfil;
    [SerializeField] private GameObject Bubble;
    [SerializeField] private Text TextoBubble;
    //Segundos que se ve la burbuja
    [SerializeField] private float TiempoBubble = 5f;

    void Awake()
    {
        PV = GetComponent<PhotonView>();
    }

    [PunRPC]
    void SetearGuild(string guildName)
    {
        TextoGuild.text = guildName == string.Empty ? string.Empty : "[" + guildName + "]";
    }

    public void ActualizarImagenPerfil(string url)
    {
        if (url != string.Empty)
        {
            PV.RPC("CargarImagen", PhotonTargets.AllBuffered, url);
        }
    }

    [PunRPC]
    void CargarImagen(string url)
    {
        StartCoroutine(DescargarImagen(url));
    }

    IEnumerator DescargarImagen(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            ImagenPerfil.sprite = Sprite.Create(www.texture, new Rect(0f, 0f, www.texture.width, www.texture.height), Vector2.one / 2f);
        }
    }

    public void RecibirMensajeBubble(string texto)
    {
        PV.RPC("MostrarBubble", PhotonTargets.All, texto);
    }

    [PunRPC]
    void MostrarBubble(string texto)
    {
        TextoBubble.text = texto;
        Bubble.SetActive(true);
        CancelInvoke("OcultarBubble");
        Invoke("OcultarBubble", TiempoBubble);
    }

    void OcultarBubble()
    {
        Bubble.SetActive(false);
    }
}
