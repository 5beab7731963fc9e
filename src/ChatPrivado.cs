/*
 * Runs one private chat window. Constructor fills the title and log for a chosen friend and shows
 * the window. EnviarMensaje sends through the parent's Photon chat client and appends to both the
 * friend's stored history and the visible log. Update re-selects the cached friend button every
 * 0.6 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using ExitGames.Client.Photon.Chat;
using System.Text;
using ExitGames.Client.Photon;

public class ChatPrivado : MonoBehaviour
{
    [SerializeField]
    private Chat Padre;
    [SerializeField]
    private Text ChatTexto, UserTitle;
    [SerializeField]
    private InputField MensajeInput;
    [SerializeField]
    private GameObject VentanaChat;
    public string CacheUser, CacheText;
    public BotonAmigo CacheAmigo;
    private float TimeS = 0.6f;
    private void Update()
    {
        TimeS -= Time.deltaTime;
        if (TimeS <= 0)
        {
            if (CacheAmigo != null)
            {
                CacheAmigo.Seleccionar();
            }
            TimeS = 0.6f;
        }
    }
    public void Constructor(string Chat,string User,BotonAmigo Amg)
    {
        UserTitle.text = User;
        ChatTexto.text = Chat;
        CacheAmigo = Amg;
        CacheUser = User;
        CacheText = Chat;
        Debug.Log(User);
        VentanaChat.SetActive(true);
    }
    public void EnviarMensaje()
    {
        // Only texts of 1 to 100 characters are sent; empty or longer input is ignored and stays
        // in the field.
        if(MensajeInput.text.Length>=1&& MensajeInput.text.Length <= 100)
        {
            Padre.chatClient.SendPrivateMessage(CacheUser, MensajeInput.text, false);
            CacheAmigo.TextChat += PlayerPrefs.GetString("Username") + ":" + MensajeInput.text + "\n";
            ChatTexto.text += MensajeInput.text + "\n";
            MensajeInput.text = string.Empty;
        }
    }
    
}
