/*
 * Sets up a start screen: writes the version label into every Versiones text, shows the
 * VirtualDroid2 objects and hides VirtualDroid1 or the reverse depending on VirtualDroidEs2, then
 * downloads a number from UrlAct and shows the update window if it is greater than VersionEntera.
 * Actualizar opens the store URL that matches the same flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class VirtualDroidIcono : MonoBehaviour
{
    [SerializeField] string UrlAct;
    [SerializeField] string UrlGooglePlayV1;
    [SerializeField] string UrlGooglePlayV2;

    [SerializeField] GameObject VentanaActualizar;

    public bool VirtualDroidEs2;
    public string Version;
    public int VersionEntera;

    public GameObject[] VirtualDroid1;
    public GameObject[] VirtualDroid2;
    public Text[] Versiones;

    private IEnumerator Start()
    {
        for (int i = 0; i < Versiones.Length; i++)
        {
            Versiones[i].text = "SOUL CASTRY V-" + Version;
        }

        if (VirtualDroidEs2)
        {
            for (int i = 0; i < VirtualDroid2.Length; i++)
            {
                VirtualDroid2[i].SetActive(true);
            }
            for(int i = 0; i < VirtualDroid1.Length; i++)
            {
                VirtualDroid1[i].SetActive(false);
            }
        }
        else
        {
            for(int i = 0; i < VirtualDroid2.Length; i++)
            {
                VirtualDroid2[i].SetActive(false);
            }
            for (int i = 0; i < VirtualDroid1.Length; i++)
            {
                VirtualDroid1[i].SetActive(true);
            }
        }

        // The coroutine resumes once the download finishes.
        WWW www = new WWW(UrlAct);
        yield return www;
        int versionServidor;
        // A failed download or a non-numeric reply leaves the window hidden; a reply of "12" with
        // VersionEntera 11 shows it.
        if (int.TryParse(www.text, out versionServidor) && versionServidor > VersionEntera)
        {
            VentanaActualizar.SetActive(true);
        }
    }

    public void Actualizar()
    {
        if (VirtualDroidEs2)
        {
            Application.OpenURL(UrlGooglePlayV2);
        }
        else
        {
            Application.OpenURL(UrlGooglePlayV1);
        }
    }
}
