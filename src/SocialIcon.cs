using UnityEngine;

/// <summary>
/// Public no-argument methods so each can be wired to a UI Button's OnClick in the Inspector; each
/// opens its serialized address in the default browser.
/// </summary>
public class SocialIcon : MonoBehaviour
{
    /// <summary>
    /// Addresses are set per instance in the Inspector.
    /// </summary>
    [SerializeField]
    private string UrlFacebook;
    [SerializeField]
    private string UrlTwitter;
    [SerializeField]
    private string UrlInstagram;
    [SerializeField]
    private string UrlDiscord;

    
    
    /************* METODO PARA ABRIR URL DE FACEBOOK **************/

    public void IrFacebook() {Application.OpenURL(UrlFacebook);}

    /************* METODO PARA ABRIR URL DE Twitter **************/

    public void IrTwitter() {Application.OpenURL(UrlTwitter);}

    /************* METODO PARA ABRIR URL DE instagram **************/

    public void IrInstagram() {Application.OpenURL(UrlInstagram);}

    /************* METODO PARA ABRIR URL DE discord **************/

    public void IrDiscord() {Application.OpenURL(UrlDiscord);}
}
