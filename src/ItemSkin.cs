/*
 * Data for one skin entry; Id is its index in the downloaded list.
 */
using UnityEngine;
using UnityEngine.UI.Menu;

public class ItemSkin : IContent {

    public string Nombre;
    public string Creador;
    public string UrlImagen;
    public string UrlDescarga;
    public int Id;
    public bool Favorito;
}
