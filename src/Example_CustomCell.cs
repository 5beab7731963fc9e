/*
 * Fills one menu cell from an ItemSkin: it copies the entry's fields into the labels, colours the
 * favourite button and downloads the preview image in a coroutine. The favourite and copy actions
 * go to the Example_CustomCellData in Padre, which owns the list and the saved favourites. Only
 * one image download runs at a time, because a new one stops the running coroutine first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.UI.Menu;

public class Example_CustomCell : ICell
{
    [SerializeField, Header("Datos")] string NombreRc;
    [SerializeField] string CreadorRc;
    [SerializeField] string UrlImagenRc;
    [SerializeField] string UrlDescargaRc;
    [SerializeField] Int32 ID;
    [SerializeField] bool Favorito;

    [SerializeField, Header("Complementos")] Image BotonFavorito;
    [SerializeField] Text NombreT;
    [SerializeField] Text CreadorT;
    [SerializeField] Image ImagenMostrar;
    [SerializeField] bool CargoImagen;

    /// <summary>
    /// Holds the saved favourites and handles the download link, so it must be assigned for both
    /// button actions to work.
    /// </summary>
    [SerializeField] private Example_CustomCellData Padre;

    Coroutine ImgCarg;
    // Sprite descargado que muestra la celda; se destruye con su textura al cargar otro o al destruir la celda.
    Sprite ImagenCargada;

    /// <summary>
    /// Each enable restarts the download, so a reused cell loads the image for its current URL.
    /// </summary>
    void OnEnable ()
    {
        if (ImgCarg == null)
        {
            ImgCarg = StartCoroutine(CargarImagen());
        }
        else
        {
            StopCoroutine(ImgCarg);
            ImgCarg = StartCoroutine(CargarImagen());
        }
    }

    void OnDestroy ()
    {
        SoltarImagen();
    }

    void SoltarImagen ()
    {
        if (ImagenCargada != null)
        {
            Destroy(ImagenCargada.texture);
            Destroy(ImagenCargada);
        }
    }

    /// <summary>
    /// Content that is not an ItemSkin is ignored. The sprite is cleared first so the old picture
    /// does not stay under the new name. A download starts here only if one was started before
    /// (CargoImagen); otherwise OnEnable starts it.
    /// </summary>
    public override void SetContent<T>(T content)
    {

        if (!(content is ItemSkin))
        {
            return;
        }

        ItemSkin contenido = content as ItemSkin;

        NombreRc = contenido.Nombre;
        CreadorRc = contenido.Creador;
        UrlImagenRc = contenido.UrlImagen;
        UrlDescargaRc = contenido.UrlDescarga;
        ImagenMostrar.sprite = null;
        Favorito = contenido.Favorito;
        ID = contenido.Id;
        if (Favorito)
        {
            BotonFavorito.color = Color.red;
        }
        else
        {
            BotonFavorito.color = Color.black;
        }

        NombreT.text = NombreRc;
        CreadorT.text = CreadorRc;

        if (CargoImagen)
        {
            if (ImgCarg == null)
            {
                ImgCarg = StartCoroutine(CargarImagen());
            }
            else
            {
                StopCoroutine(ImgCarg);
                ImgCarg = StartCoroutine(CargarImagen());
            }
        }
        
    }
    /// <summary>
    /// The button turns red even when the ID is already a favourite, because the parent skips
    /// duplicates itself.
    /// </summary>
    public void AgregarFavorito()
    {
        Padre.GuardarFavorito(ID);
        BotonFavorito.color = Color.red;
    }
    public void CopiarLink()
    {
        Padre.CopiarUrl(UrlDescargaRc);
    }

    /// <summary>
    /// A failed download leaves the cell without an image, and the request is disposed either way.
    /// </summary>
    IEnumerator CargarImagen()
    {
        CargoImagen = true;
        WWW www = new WWW(UrlImagenRc);
        yield return www;

        if (www.error == null)
        {
            SoltarImagen();
            // The pivot is the centre of the full downloaded texture.
            // Cada lectura de www.texture crea una textura nueva, así que se lee una vez.
            Texture2D textura = www.texture;
            ImagenCargada = Sprite.Create(textura, new Rect(0f, 0f, textura.width, textura.height), Vector2.one / 2f);
            ImagenMostrar.sprite = ImagenCargada;
        }
        www.Dispose();
    }
}
