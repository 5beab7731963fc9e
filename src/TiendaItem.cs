/*
 * Shop entry button. On start it shows the price and disables itself if the item is already owned
 * in any category whose flag is set. Comprar checks the balance of currency TypeCoin against the
 * price before calling the matching Tienda purchase method, and disables the button after a
 * purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class TiendaItem : MonoBehaviour {

    [SerializeField]
    [Header("IMPORTANTE")]
    private Tienda Padre;

    [SerializeField]
    private int ItemId;

    [SerializeField]
    private int Precio;
    [SerializeField]
    private bool Accesorios;
    [SerializeField]
    private bool Complementos;
    [SerializeField]
    private bool Personajes;
    [SerializeField]
    private int TypeCoin;

    [Header("Complementos")]
    [SerializeField]
    private Text PrecioInfo;

    [SerializeField]
    private Button BotonCompra;

    // Use this for initialization
    void Start () {
        PrecioInfo.text = Precio.ToString();
        if (Accesorios)
        {
            // Padre.Padre is the save component found by Tienda; ItemId indexes its ownership
            // arrays.
            if (Padre.Padre.MisDatos.Accesorios[ItemId])
            {
                BotonCompra.interactable = false;
            }
        }
        if (Complementos)
        {
            if (Padre.Padre.MisDatos.Complementos[ItemId])
            {
                BotonCompra.interactable = false;
            }
        }
        if (Personajes)
        {
            if (Padre.Padre.MisDatos.Personajes[ItemId])
            {
                BotonCompra.interactable = false;
            }
        }
    }

    public void Comprar()
    {
        // Each category flag that is set runs its own check and purchase, charging the price once
        // per flag. A TypeCoin outside 0 to 2 buys nothing.
        if (Accesorios)
        {
            if (TypeCoin == 0)
            {
                // The check uses >=, so a balance equal to the price is allowed and leaves 0.
                if ((int)Padre.Padre.DatosNuevosa[0] >= Precio)
                {
                    Padre.ComprarAccesorio(ItemId, Precio,0);
                    BotonCompra.interactable = false;
                }
            }
            if (TypeCoin == 1)
            {
                if ((int)Padre.Padre.DatosNuevosa[1] >= Precio)
                {
                    Padre.ComprarAccesorio(ItemId, Precio,1);
                    BotonCompra.interactable = false;
                }
            }
            if (TypeCoin == 2)
            {
                if ((int)Padre.Padre.DatosNuevosa[2] >= Precio)
                {
                    Padre.ComprarAccesorio(ItemId, Precio,2);
                    BotonCompra.interactable = false;
                }
            }
        }

        if (Complementos)
        {
            if (TypeCoin == 0)
            {
                if ((int)Padre.Padre.DatosNuevosa[0] >= Precio)
                {
                    Padre.ComprarComplemento(ItemId, Precio,0);
                    BotonCompra.interactable = false;
                }
            }
            if (TypeCoin == 1)
            {
                if ((int)Padre.Padre.DatosNuevosa[1] >= Precio)
                {
                    Padre.ComprarComplemento(ItemId, Precio,1);
                    BotonCompra.interactable = false;
                }
            }
            if (TypeCoin == 2)
            {
                if ((int)Padre.Padre.DatosNuevosa[2] >= Precio)
                {
                    Padre.ComprarComplemento(ItemId, Precio,2);
                    BotonCompra.interactable = false;
                }
            }
        }
        if (Personajes)
        {
            if (TypeCoin == 0)
            {
                if ((int)Padre.Padre.DatosNuevosa[0] >= Precio)
                {
                    Padre.ComprarPersonaje(ItemId, Precio,0);
                    BotonCompra.interactable = false;
                }
            }
            if (TypeCoin == 1)
            {
                if ((int)Padre.Padre.DatosNuevosa[1] >= Precio)
                {
                    Padre.ComprarPersonaje(ItemId, Precio,1);
                    BotonCompra.interactable = false;
                }
            }
            if (TypeCoin == 2)
            {
                if ((int)Padre.Padre.DatosNuevosa[2] >= Precio)
                {
                    Padre.ComprarPersonaje(ItemId, Precio,2);
                    BotonCompra.interactable = false;
                }
            }
        }
    }

}
