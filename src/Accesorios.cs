/*
 * Puts accessory prefabs on a character at up to four attachment points (head, back, right hand,
 * left hand) and keeps every client in step through Photon RPCs. Local callers use
 * RecibirNumerador for a single pick or RecibirNumeradorInicio for a '|'-separated list. Both send
 * a buffered RPC, so players who join later replay the same picks. The RPC handlers read entries
 * from MisItems, clear the chosen attachment point, and instantiate the prefab there with the
 * entry's local offset, rotation and scale. On the owning client the new copy is moved to the
 * "Personaje" layer. Only SetearItem records choices in PlayerPrefs, and only on the owner.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AccesoriosItem
{
    public GameObject Item;
    public Vector3 Posicion;
    public Vector3 Rotacion;
    public Vector3 Tamaño;
    public bool Cabeza;
    public bool Espalda;
    public bool RightHand;
    public bool LeftHand;
}
public class Accesorios : MonoBehaviour
{
    /// <summary>
    /// Attachment parents. A null one is skipped, so a character without that point never shows
    /// items flagged for it.
    /// </summary>
    public Transform RutaCreacionCabeza;
    public Transform RutaCreacionEspalda;
    public Transform RutaCreacionRightHand;
    public Transform RutaCreacionLeftHand;
    [SerializeField] private Transform Delantero = null;
    /// <summary>
    /// Catalogue indexed by the integers that travel in the RPCs. Each client indexes its own list,
    /// so every client must hold the same order or the same index shows a different item.
    /// </summary>
    [SerializeField] private List<AccesoriosItem> MisItems = new List<AccesoriosItem>();
    /// <summary>
    /// Filled in Awake from the same GameObject. Every RPC and isMine check goes through it, so the
    /// object needs a PhotonView.
    /// </summary>
    public PhotonView PV;


    void Awake()
    {
        PV = GetComponent<PhotonView>();
    }

    /// <summary>
    /// Sends one catalogue index to all clients, this one included, with AllBuffered so late
    /// joiners also receive it. An index of -1 clears every attachment point (see SetearItem).
    /// </summary>
    public void RecibirNumerador(int numerador)
    {

        PV.RPC("SetearItem", PhotonTargets.AllBuffered, numerador);

    }
    /// <summary>
    /// Works like RecibirNumerador, but for a whole loadout packed as indices joined by '|', which
    /// RecibirInicio handles.
    /// </summary>
    public void RecibirNumeradorInicio(string datosxd)
    {
        PV.RPC("RecibirInicio", PhotonTargets.AllBuffered, datosxd);
    }

    public void RecibirObjetoExterno(string JugadorName)
    {
    }

    /// <summary>
    /// Resolves the layer name through LayerMask.NameToLayer and applies it to the object and every
    /// descendant.
    /// </summary>
    public static void ChangeLayers(GameObject go, string name)
    {
        ChangeLayers(go, LayerMask.NameToLayer(name));
    }

    /// <summary>
    /// Depth-first recursion: each child calls back into this overload, so a nested hierarchy ends
    /// up entirely on one layer.
    /// </summary>
    public static void ChangeLayers(GameObject go, int layer)
    {
        go.layer = layer;
        foreach(Transform child in go.transform)
        {
            ChangeLayers(child.gameObject, layer);
        }
    }

    /// <summary>
    /// Applies a '|'-separated list of indices in order. Example with five items: "2|x|7" applies
    /// item 2, skips "x" because TryParse fails, and skips 7 because it is out of range. An empty
    /// string splits into one empty entry and does nothing. Each point is cleared before placing,
    /// so a later index flagged for the same point replaces an earlier one. Unlike SetearItem,
    /// nothing is written to PlayerPrefs.
    /// </summary>
    [PunRPC]
    public void RecibirInicio(string Datos)
    {
        Debug.Log("LOS DATOS SON = " + Datos);
        string[] NuevosAccesorios = Datos.Split('|');
        for (int i = 0; i < NuevosAccesorios.Length; i++)
        {
            int numero;
            if (!int.TryParse(NuevosAccesorios[i], out numero))
            {
                continue;
            }
            if (numero >= 0 && numero < MisItems.Count)
            {
                if (MisItems[numero].Cabeza)
                {
                    if (RutaCreacionCabeza != null)
                    {
                        // Destroy only removes objects at the end of the frame, so childCount
                        // stays fixed during this loop and every existing child is visited.
                        for (int j = 0; j < RutaCreacionCabeza.childCount; j++)
                        {
                            Destroy(RutaCreacionCabeza.GetChild(j).gameObject);
                        }
                        GameObject objetoCreado = Instantiate(MisItems[numero].Item, RutaCreacionCabeza);
                        objetoCreado.transform.localPosition = MisItems[numero].Posicion;
                        objetoCreado.transform.localRotation = Quaternion.Euler(MisItems[numero].Rotacion);
                        objetoCreado.transform.localScale = MisItems[numero].Tamaño;

                        // Only the owner's copy is moved to the "Personaje" layer; copies on other
                        // clients keep the prefab's own layers.
                        if (PV.isMine)
                        {
                            ChangeLayers(objetoCreado, "Personaje");
                        }
                    }
                }
                if (MisItems[numero].Espalda)
                {
                    if (RutaCreacionEspalda != null)
                    {
                        for (int j = 0; j < RutaCreacionEspalda.childCount; j++)
                        {
                            Destroy(RutaCreacionEspalda.GetChild(j).gameObject);
                        }
                        GameObject objetoCreado = Instantiate(MisItems[numero].Item, RutaCreacionEspalda);
                        objetoCreado.transform.localPosition = MisItems[numero].Posicion;
                        objetoCreado.transform.localRotation = Quaternion.Euler(MisItems[numero].Rotacion);
                        objetoCreado.transform.localScale = MisItems[numero].Tamaño;

                        if (PV.isMine)
                        {
                            ChangeLayers(objetoCreado, "Personaje");
                        }
                    }
                }
                if (MisItems[numero].RightHand)
                {
                    if (RutaCreacionRightHand != null)
                    {
                        for (int j = 0; j < RutaCreacionRightHand.childCount; j++)
                        {
                            Destroy(RutaCreacionRightHand.GetChild(j).gameObject);
                        }
                        GameObject objetoCreado = Instantiate(MisItems[numero].Item, RutaCreacionRightHand);
                        objetoCreado.transform.localPosition = MisItems[numero].Posicion;
                        objetoCreado.transform.localRotation = Quaternion.Euler(MisItems[numero].Rotacion);
                        objetoCreado.transform.localScale = MisItems[numero].Tamaño;

                        if (PV.isMine)
                        {
                            ChangeLayers(objetoCreado, "Personaje");
                        }
                    }
                }
                if (MisItems[numero].LeftHand)
                {
                    if (RutaCreacionLeftHand != null)
                    {
                        for (int j = 0; j < RutaCreacionLeftHand.childCount; j++)
                        {
                            Destroy(RutaCreacionLeftHand.GetChild(j).gameObject);
                        }
                        GameObject objetoCreado = Instantiate(MisItems[numero].Item, RutaCreacionLeftHand);
                        objetoCreado.transform.localPosition = MisItems[numero].Posicion;
                        objetoCreado.transform.localRotation = Quaternion.Euler(MisItems[numero].Rotacion);
                        objetoCreado.transform.localScale = MisItems[numero].Tamaño;
                        if (PV.isMine)
                        {
                            ChangeLayers(objetoCreado, "Personaje");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles one pick. Indices outside MisItems are dropped, except -1, which means unequip
    /// everything. For a valid index, each flagged point that exists is cleared and refilled. On
    /// the owner, the index is also saved as text under that point's PlayerPrefs key. Example:
    /// index 4 flagged Cabeza and RightHand replaces both points and stores "4" under both keys,
    /// leaving Espalda and LeftHand unchanged.
    /// </summary>
    [PunRPC]
    void SetearItem(int numerador)
    {
        // Example with 6 items: 6 and -2 return here, while -1 passes through to the clear branch.
        if (numerador != -1 && (numerador < 0 || numerador >= MisItems.Count))
        {
            return;
        }
        if (numerador != -1)
        {
            if (MisItems[numerador].Cabeza && RutaCreacionCabeza != null)
            {
                for (int j = 0; j < RutaCreacionCabeza.childCount; j++)
                {
                    Destroy(RutaCreacionCabeza.GetChild(j).gameObject);
                }
                GameObject objetoCreado = Instantiate(MisItems[numerador].Item, RutaCreacionCabeza);
                objetoCreado.transform.localPosition = MisItems[numerador].Posicion;
                objetoCreado.transform.localRotation = Quaternion.Euler(MisItems[numerador].Rotacion);
                objetoCreado.transform.localScale = MisItems[numerador].Tamaño;
                if (PV.isMine)
                {
                    ChangeLayers(objetoCreado, "Personaje");
                    PlayerPrefs.SetString("Cabeza", numerador.ToString());
                }
            }
            if (MisItems[numerador].Espalda && RutaCreacionEspalda != null)
            {
                for (int j = 0; j < RutaCreacionEspalda.childCount; j++)
                {
                    Destroy(RutaCreacionEspalda.GetChild(j).gameObject);
                }
                GameObject objetoCreado = Instantiate(MisItems[numerador].Item, RutaCreacionEspalda);
                objetoCreado.transform.localPosition = MisItems[numerador].Posicion;
                objetoCreado.transform.localRotation = Quaternion.Euler(MisItems[numerador].Rotacion);
                objetoCreado.transform.localScale = MisItems[numerador].Tamaño;

                if (PV.isMine)
                {
                    ChangeLayers(objetoCreado, "Personaje");
                    PlayerPrefs.SetString("Espalda", numerador.ToString());
                }
            }
            if (MisItems[numerador].RightHand && RutaCreacionRightHand != null)
            {
                for (int j = 0; j < RutaCreacionRightHand.childCount; j++)
                {
                    Destroy(RutaCreacionRightHand.GetChild(j).gameObject);
                }
                GameObject objetoCreado = Instantiate(MisItems[numerador].Item, RutaCreacionRightHand);
                objetoCreado.transform.localPosition = MisItems[numerador].Posicion;
                objetoCreado.transform.localRotation = Quaternion.Euler(MisItems[numerador].Rotacion);
                objetoCreado.transform.localScale = MisItems[numerador].Tamaño;

                if (PV.isMine)
                {
                    ChangeLayers(objetoCreado, "Personaje");
                    PlayerPrefs.SetString("RightHand", numerador.ToString());
                }

            }
            if (MisItems[numerador].LeftHand && RutaCreacionLeftHand != null)
            {
                for (int j = 0; j < RutaCreacionLeftHand.childCount; j++)
                {
                    Destroy(RutaCreacionLeftHand.GetChild(j).gameObject);
                }
                GameObject objetoCreado = Instantiate(MisItems[numerador].Item, RutaCreacionLeftHand);
                objetoCreado.transform.localPosition = MisItems[numerador].Posicion;
                objetoCreado.transform.localRotation = Quaternion.Euler(MisItems[numerador].Rotacion);
                objetoCreado.transform.localScale = MisItems[numerador].Tamaño;
                if (PV.isMine)
                {
                    ChangeLayers(objetoCreado, "Personaje");
                    PlayerPrefs.SetString("LeftHand", numerador.ToString());
                }
            }
        }
        else
        {
            // Stored keys are blanked only on the owner, but every client clears the visuals
            // below.
            if (PV.isMine)
            {
                PlayerPrefs.SetString("Cabeza", string.Empty);
                PlayerPrefs.SetString("Espalda", string.Empty);
                PlayerPrefs.SetString("RightHand", string.Empty);
                PlayerPrefs.SetString("LeftHand", string.Empty);
            }

            // The null check sits in the loop condition, so a missing point skips its loop instead
            // of throwing.
            for (int j = 0; RutaCreacionCabeza != null && j < RutaCreacionCabeza.childCount; j++)
            {
                Destroy(RutaCreacionCabeza.GetChild(j).gameObject);
            }
            for (int j = 0; RutaCreacionEspalda != null && j < RutaCreacionEspalda.childCount; j++)
            {
                Destroy(RutaCreacionEspalda.GetChild(j).gameObject);
            }
            for (int j = 0; RutaCreacionRightHand != null && j < RutaCreacionRightHand.childCount; j++)
            {
                Destroy(RutaCreacionRightHand.GetChild(j).gameObject);
            }
            for (int j = 0; RutaCreacionLeftHand != null && j < RutaCreacionLeftHand.childCount; j++)
            {
                Destroy(RutaCreacionLeftHand.GetChild(j).gameObject);
            }
        }
    }
}
