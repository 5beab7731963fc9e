/*
 * Drives one friend entry in the friends list. Constructor fills in the name, location and online
 * state. The button handlers open a private chat, send a friend request through Chat, or prepare a
 * jump to the friend's room.
 */
using UnityEngine;
using UnityEngine.UI;

public class BotonAmigo : MonoBehaviour
{
    private string mapaIR;
    private string roomIr;
    public string TextChat = string.Empty;
    public string Nombre;
    public string PlayFabIdFriend = string.Empty;
    public int Estado;
    [SerializeField] private Color On;
    [SerializeField] private Color Off;
    public ASMaterialIcon.MaterialVectorIcon NOTIFI;
    public ASMaterialIcon.MaterialVectorIcon StatusImg;
    [SerializeField] private Text NombreTx = null;
    [SerializeField] private Text SalaTx = null;
    [SerializeField] private ChatPrivado padreChat = null;
    [SerializeField] private Text StatusTexto = null;

    [SerializeField] public GameObject bottonNoAmigo = null;

    [SerializeField] private GameObject BotonIr = null;
    public void Seleccionar()
    {
        padreChat.Constructor(TextChat, Nombre, this.GetComponent<BotonAmigo>());
        NOTIFI.color = Color.black;
    }
    public void NoFriend()
    {
        bottonNoAmigo.SetActive(true);
    }
    /// <summary>
    /// Sale is either plain text or "room#map". Example: "sala1#bosque" splits into two parts,
    /// stores room "sala1" and map "bosque", shows "bosque" and enables the go button. "Lobby" or
    /// "a#b#c" is shown as given, with the go button hidden.
    /// </summary>
    public void Constructor(string Name, string Sale, int EstadoRc)
    {
        string[] separar = Sale.Split('#');
        if (separar.Length == 2)
        {
            roomIr = separar[0];
            mapaIR = separar[1];
            this.SalaTx.text = mapaIR;
            BotonIr.SetActive(true);
        }
        else
        {
            this.SalaTx.text = Sale;
            BotonIr.SetActive(false);
        }

        Nombre = Name;
        NombreTx.text = Name;
        Estado = EstadoRc;
        // Any value of zero or below counts as offline; every positive value shows ONLINE.
        if (Estado <= 0)
        {
            StatusImg.color = Off;
            StatusTexto.text = "OFFLINE";
        }
        else
        {
            StatusImg.color = On;
            StatusTexto.text = "ONLINE";
        }
    }
    public void SeleccionarAgregarAmigo()
    {
        GameObject.Find("CHAT").GetComponent<Chat>().AgregarAmigoBoton(Nombre);
        bottonNoAmigo.SetActive(false);
    }
    /// <summary>
    /// Stores the room and map from the last two-part Sale in PlayerPrefs before Chat's
    /// PadreIr.Iniciar is called.
    /// </summary>
    public void SeleccionarIr()
    {
        PlayerPrefs.SetString("IrRoom",roomIr);
        PlayerPrefs.SetString("IrMapa",mapaIR);
        GameObject.Find("CHAT").GetComponent<Chat>().VentanaIr.SetActive(true);
        GameObject.Find("CHAT").GetComponent<Chat>().PadreIr.Iniciar();
    }
}
