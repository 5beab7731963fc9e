/*
 * Menu side of the accessory picker. Buttons are enabled from saved unlock data, and a pick is
 * forwarded to the player's Accesorios component, which broadcasts it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class AccesoriosSystem : MonoBehaviour
{
    [SerializeField] private SpawnerJugador Padre;
    private Accesorios PadreReal;
    private SistemaGuardado PadreGuardado;
    [SerializeField] public List<Button> Botones = new List<Button>();



    void Start()
    {
        PadreGuardado = GameObject.Find("CHAT").GetComponent<SistemaGuardado>();
        for (int i = 0; i < Botones.Count; i++)
        {
            // Button i is gated by Accesorios[i] in the save data, so that array must hold at
            // least Botones.Count entries.
            if (PadreGuardado.MisDatos.Accesorios[i])
            {
                Botones[i].interactable = true;
            }
            else
            {
                Botones[i].interactable = false;
            }
        }
    }
    public void CargarAccesorio(int numerador)
    {
        // The Accesorios component is looked up from Padre.EsteJugador on the first pick and
        // cached for later picks.
        if (PadreReal == null)
        {
            PadreReal = Padre.EsteJugador.GetComponent<Accesorios>();
        }
        PadreReal.RecibirNumerador(numerador);
    }
}
