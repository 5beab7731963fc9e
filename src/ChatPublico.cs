/*
 * Runs a shared text chat over Photon. On start it writes a welcome line chosen by the Idioma
 * preference. EnviarMensaje checks the input field, shows the text as a bubble on the local player
 * and broadcasts a formatted line by RPC, and each client's EnviarRPC appends that line to
 * TextoPadre. The log is one string that grows with every concatenated message.
 */
using UnityEngine;

public class ChatPublico : MonoBehaviour
{


    public UnityEngine.UI.Text TextoPadre;
    public UnityEngine.UI.InputField TextoMensaje;

    [SerializeField] private PhotonView PV;

    [SerializeField] private SpawnerJugador Padre;


    int idioma;

    // Start is called before the first frame update
    void Start()
    {

        // Idioma values 1 to 4 pick Spanish, Portuguese, English or Russian. Any other value,
        // including 0 when the key is unset, falls back to English.
        idioma = PlayerPrefs.GetInt("Idioma");


        if(idioma == 1)
        {
            TextoPadre.text = "<size=30><color=yellow>Sistema: Bienvenido a Virtual DROID</color></size>";
        }
        else if(idioma == 2)
        {
            TextoPadre.text = "<size=30><color=yellow>Sistema: Bem-vindo ao VirtualDROID</color></size>";
        }
        else if (idioma == 3)
        {
            TextoPadre.text = "<size=30><color=yellow>System: Welcome to Virtual DROID</color></size>";
        }
        else if (idioma == 4)
        {
            TextoPadre.text = "<size=30><color=yellow>Система: Добро пожаловать в VirtualDROID</color></size>";
        }
        else
        {
            TextoPadre.text = "<size=30><color=yellow>System: Welcome to Virtual DROID</color></size>";
        }
        

    }


    public void EnviarMensaje()
    {

        // Only 1 to 250 characters are sent. An empty field also falls into the else branch and
        // gets the "exceeded" notice.
        if(TextoMensaje.text.Length >= 1 && TextoMensaje.text.Length <= 250)
        {

            string Nombre = PlayerPrefs.GetString("Username");

            // Turns the yellow-tagged DIRECT= marker in the stored username into plain text before
            // the name gets its own aqua tag.
            Nombre = Nombre.Replace("<color=yellow>DIRECT=</color>", "DIRECT=");

            Nombre = "<color=aqua>" + Nombre + "</color>";

            // The bubble receives the raw text, before the character replacement below.
            Padre.EsteJugador.GetComponent<portalCreate>().RecibirMensajeBubble(TextoMensaje.text);


                // Replacing <, > and / with spaces stops the typed text from carrying rich-text
                // tags. For example, "<b>hi</b>" arrives as " b hi  b ", while the name keeps its
                // aqua tag.
                string Mensaje = Nombre + ": " + TextoMensaje.text.Replace('<', ' ').Replace('>', ' ').Replace('/', ' ');
                // PhotonTargets.All includes the sender, so the local log is also updated through
                // this RPC.
                PV.RPC("EnviarRPC", PhotonTargets.All, Mensaje);
                TextoMensaje.text = string.Empty;


        }
        else
        {

            if (idioma == 1)
            {
                TextoPadre.text = TextoPadre.text + "\n<size=24><color=yellow>Sistema: Mensaje Excedido</color></size>";
            }
            else if (idioma == 2)
            {
                TextoPadre.text = TextoPadre.text + "\n<size=24><color=yellow>Sistema: Mensagem excedida</color></size>";
            }
            else if (idioma == 3)
            {
                TextoPadre.text = TextoPadre.text + "\n<size=24><color=yellow>System: message exceeded</color></size>";
            }
            else if (idioma == 4)
            {
                TextoPadre.text = TextoPadre.text + "\n<size=24><color=yellow>Система: Сообщение превышено</color></size>";
            }
            else
            {
                TextoPadre.text = TextoPadre.text + "\n<size=24><color=yellow>System: message exceeded</color></size>";
            }

            
        }

        

    }



    /// <summary>
    /// Appends a space and the emoji text to the message being typed, without sending it.
    /// </summary>
    public void Emoji(string Texto)
    {
        TextoMensaje.text = TextoMensaje.text + " " + Texto;
    }


    /// <summary>
    /// Runs on every client, including the sender.
    /// </summary>
    [PunRPC]
    public void EnviarRPC(string Mensaje)
    {
        TextoPadre.text = TextoPadre.text + "\n" + Mensaje;
    }

}
