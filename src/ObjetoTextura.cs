using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One selectable part of the chibi editor: its mesh (none for an empty accessory slot), the local offset and
/// rotation it sits at on its anchor, and the textures it can wear.
/// </summary>
[System.Serializable]
public class ObjetoTextura
{
    public Mesh Objeto;
    public Vector3 Posicion;
    public Vector3 Rotacion;
    public List<Texture> Texturas = new List<Texture>();
}
