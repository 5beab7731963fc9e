/*
 * Fills one leaderboard row. Constructor sets the name, score and position texts and, when a URL
 * is given, starts a coroutine that downloads the image and turns it into the row's sprite. A null
 * or empty URL leaves Imagen's current sprite in place.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BotonLeaderBoard : MonoBehaviour
{

    [SerializeField] private UnityEngine.UI.Text Nombre;
    [SerializeField] private UnityEngine.UI.Text Puntaje;
    [SerializeField] private UnityEngine.UI.Image Imagen;
    [SerializeField] private UnityEngine.UI.Text Posicion;

    public void Constructor(string NombreRc, string PuntajeRc, string UrlImagen, string posicionRc)
    {

        Nombre.text = NombreRc;
        Puntaje.text = PuntajeRc;
        Posicion.text = posicionRc;

        if(UrlImagen != null && UrlImagen != string.Empty)
        {
            StartCoroutine(CargarSprite(UrlImagen));
        }

    }


    IEnumerator CargarSprite(string Url)
    {

        WWW www = new WWW(Url);

        // Yielding the WWW suspends the coroutine until the request finishes.
        yield return www;


        // On error the sprite is left unchanged, and the WWW is disposed on both paths.
        if (www.error == null)
        {

            // Cada lectura de www.texture crea una textura nueva, así que se lee una vez.
            Texture2D textura = www.texture;
            // The rect covers the whole texture, and the pivot Vector2.one / 2 = (0.5, 0.5) is its
            // centre.
            Imagen.sprite = Sprite.Create(textura, new Rect(0f, 0f, textura.width, textura.height), Vector2.one / 2f);
        }
        www.Dispose();
    }
}
