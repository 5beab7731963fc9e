/*
 * Shop logic over the save component SistemaGuardado. It shows three currency balances from
 * DatosNuevosa, refreshing them on a timer. The purchase methods mark an item as owned, subtract
 * its price from the chosen currency and save. Callers check the balance before buying; these
 * methods do not.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Tienda : MonoBehaviour {
    public SistemaGuardado Padre;
    [SerializeField]
    private GameObject DineroInsuficiente;
    [SerializeField]
    private GameObject CompradoExito;

    [SerializeField]
    private Text DineroActual1;
    [SerializeField]
    private Text DineroActual2;
    [SerializeField]
    private Text DineroActual3;

    private bool enJuego;
    private float timeSO = 1;
    /// <summary>
    /// Runs as a coroutine. When no save component is assigned, it looks one up on the object named
    /// "CHAT" and turns on the Update refresh.
    /// </summary>
    IEnumerator Start()
    {
        if (Padre == null)
        {
            Padre = GameObject.Find("CHAT").GetComponent<SistemaGuardado>();
            enJuego = true;
        }
        DineroActual1.text = Padre.DatosNuevosa[0].ToString();
        DineroActual2.text = Padre.DatosNuevosa[1].ToString();
        DineroActual3.text = Padre.DatosNuevosa[2].ToString();
        yield return new WaitForSeconds(1f);
        // Each run starts a fresh copy of Start one second later, so the labels are refreshed
        // about every second.
        this.StartCoroutine(Start());
    }

    void Update()
    {
        if (enJuego)
        {
            // While in game, the labels are also redrawn every two seconds; the first redraw comes
            // after one second, from the initial timeSO.
            timeSO -= Time.deltaTime;
            if (timeSO <= 0)
            {
                DineroActual1.text = Padre.DatosNuevosa[0].ToString();
                DineroActual2.text = Padre.DatosNuevosa[1].ToString();
                DineroActual3.text = Padre.DatosNuevosa[2].ToString();
                timeSO = 2;
            }
        }
    }

    public void ComprarAccesorio(int Id,int precio,int tipo)
    {
        Padre.MisDatos.Accesorios[Id] = true;
        // Subtracts the price from currency tipo, so a balance of 50 and a price of 20 leaves 30.
        // The result is wrapped back into an ObscuredInt; only the first label is refreshed here.
        Padre.DatosNuevosa[tipo] = (ObscuredInt)(Padre.DatosNuevosa[tipo]-precio);
        Padre.Save();
        CompradoExito.SetActive(true);
        DineroActual1.text = Padre.DatosNuevosa[0].ToString();
    }

    public void ComprarComplemento(int Id, int precio,int tipo)
    {
        Padre.MisDatos.Complementos[Id] = true;
        Padre.DatosNuevosa[tipo] = (ObscuredInt)(Padre.DatosNuevosa[tipo] - precio);
        Padre.Save();
        CompradoExito.SetActive(true);
        DineroActual1.text = Padre.DatosNuevosa[0].ToString();
    }

    public void ComprarPersonaje(int Id, int precio,int tipo)
    {
        Padre.MisDatos.Personajes[Id] = true;
        Padre.DatosNuevosa[tipo] = (ObscuredInt)(Padre.DatosNuevosa[tipo] - precio);
        Padre.Save();
        CompradoExito.SetActive(true);
        DineroActual1.text = Padre.DatosNuevosa[0].ToString();
    }
}
