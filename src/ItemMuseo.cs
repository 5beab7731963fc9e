/*
 * Opens the inspector-set Twitter or YouTube address in the system's default handler.
 */
using UnityEngine;

public class ItemMuseo : MonoBehaviour
{
    [SerializeField] private string UrlTwitter;
    [SerializeField] private string UrlYoutube;

    public void AbrirTwitter(){
        Application.OpenURL(UrlTwitter);
    }

    public void AbrirYoutube()
    {
        Application.OpenURL(UrlYoutube);
    }
}
