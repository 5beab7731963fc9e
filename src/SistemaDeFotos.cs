/*
 * Lets the player take a screenshot, preview it and share it through KTPlay with a typed title and
 * description. AbrirSistema and CerrarSistema toggle the local player's fly camera through its
 * TerceraPersona component. CapturarImagen starts TomarCapture, which hides the capture window,
 * waits, calls Capture to read the screen into Screenshot, write it as a PNG and set the preview,
 * then shows the taken window. EnviarImagen shares whatever file PathToScreenShot names, so a
 * capture has to run before it.
 */
using KTPlayMiniJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class SistemaDeFotos : MonoBehaviour
{
    public SpawnerJugador Padre;
    public Texture2D Screenshot;
    [SerializeField]
    private InputField Titulo;
    [SerializeField]
    private InputField Descripcion;
    [SerializeField]
    private Image PreviewDeCapture;
    [SerializeField]
    private GameObject VentanaUiCapture;
    [SerializeField]
    private GameObject VentanaUiYaTomada;
    public string PathToScreenShot = "";
    public string ScreenShotName = "ImageUploader";
    public void AbrirSistema()
    {
        Padre.EsteJugador.GetComponent<TerceraPersona>().AbrirFlyCamara();
    }
    public void CerrarSistema()
    {
        Padre.EsteJugador.GetComponent<TerceraPersona>().CerrarFlyCamera();
    }
    #region Capture
    private void Capture()
    {
        Screenshot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        // ReadPixels copies the whole screen from the rendered frame, which is why TomarCapture
        // waits for the end of the frame before calling Capture.
        Screenshot.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
        // The int overload of Random.Range excludes its upper bound, so the suffix runs from 0 to
        // 18213, for example ImageUploader4211.png.
        Screenshot.name = ScreenShotName + UnityEngine.Random.Range(0, 18214).ToString() + ".png";
        Screenshot.Apply();
        var bytes = Screenshot.EncodeToPNG();
        // Check if it's a mobile platform
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Mobile builds write under persistentDataPath and other platforms under dataPath; a
            // failed write is only logged, and PathToScreenShot still holds the path.
            PathToScreenShot = Application.persistentDataPath + "/" + Screenshot.name;
            try
            {
              System.IO.File.WriteAllBytes(PathToScreenShot, bytes);
            }
            catch (IOException e)
            {
                Debug.Log(e.Message);
            }
        }
        else
        {
            PathToScreenShot = Application.dataPath + "/" + Screenshot.name;
            try
            {
                File.WriteAllBytes(PathToScreenShot, bytes);
            }
            catch (IOException e)
            {
                Debug.Log(e.Message);
            }
        }
        // The sprite covers the whole texture, with its pivot at the centre (0.5, 0.5).
        PreviewDeCapture.sprite = Sprite.Create(Screenshot, new Rect(0, 0, Screenshot.width, Screenshot.height), Vector2.one / 2);
    }
    #endregion
    #region Share
    public void EnviarImagen()
    {
        
        VentanaUiCapture.SetActive(true);
        VentanaUiYaTomada.SetActive(false);
         // The capture window is restored before the last captured file is shared with the typed
         // title and description.
         KTPlay.ShareImageToKT(PathToScreenShot, Titulo.text, Descripcion.text);
        
    }
    #endregion
    public void CapturarImagen()
    {
        StartCoroutine(TomarCapture());
        // StartCoroutine runs TomarCapture only up to its first yield, so these fields are cleared
        // before the screenshot is taken.
        Titulo.text = string.Empty;
        Descripcion.text = string.Empty;
    }
    private IEnumerator TomarCapture()
    {
        // Hides the capture UI and waits half a second so the UI is not in the screenshot, then
        // the end of the frame so ReadPixels reads the rendered frame.
        VentanaUiCapture.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForEndOfFrame();
        Capture();
        // The taken window appears one second after the capture finishes.
        yield return new WaitForSeconds(1);

        VentanaUiYaTomada.SetActive(true);
    }
}
