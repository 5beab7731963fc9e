/*
 * Drives a character preview picker with two catalogues, a normal list and a legendary list,
 * showing one entry at a time as a clone under Ruta. Start first swaps each non-Eliminado entry's
 * Jugador for the object at child 1, child 0 of it, then opens normal mode, so navigation must not
 * run before Start. Each show step empties Ruta, instantiates the current entry with
 * bl_HeatLookMecanim disabled and sets BotonDesbloqueado. The Siguiente and Atras methods call
 * each other to skip Eliminado entries, and Seleccionar writes the chosen mode and Numero to
 * PlayerPrefs before handing off to the loader.
 */
using System.Collections.Generic; 
using UnityEngine;

public class SelectorPersonajes : MonoBehaviour
{
    [SerializeField] private ConnectAndJoinRandom Padre;//Ya no se usa
    /// <summary>
    /// Supplies the legendary unlock flags. MisDatos.Personajes is indexed with ContadorLegendario,
    /// so its order must match JugadoresL.
    /// </summary>
    [SerializeField] private SistemaGuardado PadreGuardado;
    public Transform Ruta;
    public int ContadorNormal;
    public int ContadorLegendario;
    [SerializeField] private List<PersonajeSelector> JugadoresL = new List<PersonajeSelector>();
    [SerializeField] private List<PersonajeSelector> Jugadores = new List<PersonajeSelector>();
    public GameObject BotonDesbloqueado;
    /// <summary>
    /// ModoNormal and ModoLegendario are set only as an exclusive pair by the two Iniciar methods;
    /// Seleccionar reads them to choose the saved prefix.
    /// </summary>
    public bool ModoNormal;
    public bool ModoLegendario;

    public void IniciarNormal()
    {
        ModoNormal = true;
        ModoLegendario = false;
        ContadorNormal = 0;

        if (Ruta.childCount > 0)
        {
            // Destroy is deferred to the end of the frame, so childCount stays the same through
            // the loop and every existing child is visited.
            for (int i = 0; i < Ruta.childCount; i++)
            {
                Destroy(Ruta.GetChild(i).gameObject);
            }
        }
            GameObject clone= Instantiate(Jugadores[0].Jugador, Ruta);
        clone.GetComponent<bl_HeatLookMecanim>().enabled = false;

        if (Jugadores[0].Desbloqueado)
        {
            BotonDesbloqueado.SetActive(true);
        }else
        {
            BotonDesbloqueado.SetActive(false);
        }
    }

    private void Start()
    {
        for (int i = 0; i < JugadoresL.Count; i++)
        {
            if (!JugadoresL[i].Eliminado)
            {
                // PersonajeSelector is a class, so this rewrites the list entry in place, and a
                // second Start run would descend another two levels. Eliminado entries keep their
                // original object.
                JugadoresL[i].Jugador = JugadoresL[i].Jugador.transform.GetChild(1).GetChild(0).gameObject;
            }
        }
        for (int i = 0; i < Jugadores.Count; i++)
        {
            if (!Jugadores[i].Eliminado)
            {
                Debug.Log("va en el legendario= " + i);
                Jugadores[i].Jugador = Jugadores[i].Jugador.transform.GetChild(1).GetChild(0).gameObject;
            }
        }

        IniciarNormal();

    }


    public void SiguienteNormal()
    {
        ContadorNormal++;


        // The counter is clamped at the last index. Eliminado entries are skipped; past the last one
        // it steps back to the nearest entry shown.
        if (ContadorNormal>=Jugadores.Count)
        {
            ContadorNormal = Jugadores.Count-1;
        }


        if (!Jugadores[ContadorNormal].Eliminado)
        {
            if (Ruta.childCount > 0)
            {
                for (int i = 0; i < Ruta.childCount; i++)
                {
                    Destroy(Ruta.GetChild(i).gameObject);
                }
            }
            GameObject clone = Instantiate(Jugadores[ContadorNormal].Jugador, Ruta);


            clone.GetComponent<bl_HeatLookMecanim>().enabled = false;

            if (Jugadores[ContadorNormal].Desbloqueado)
            {
                BotonDesbloqueado.SetActive(true);
            }
            else
            {
                BotonDesbloqueado.SetActive(false);
            }
        }else if (ContadorNormal < Jugadores.Count - 1)
        {
            // Recursing moves past an Eliminado entry. For example, with 4 entries, the counter at
            // 1 and entry 2 Eliminado, the call moves on to 3.
            SiguienteNormal();
        }else
        {
            AtrasNormal();
        }
    }

    public void AtrasNormal()
    {
        // The counter is clamped at 0. Eliminado entries are skipped; before entry 0 it steps
        // forward to the nearest entry shown.
        ContadorNormal--;

        // From entry 0 the counter drops to -1 and is raised back to 0, so Atras at the start
        // reshows entry 0.
        if (ContadorNormal <=0)
        {
            ContadorNormal = 0;
        }

        if (Ruta.childCount > 0)
        {
            for (int i = 0; i < Ruta.childCount; i++)
            {
                Destroy(Ruta.GetChild(i).gameObject);
            }
        }


        if (!Jugadores[ContadorNormal].Eliminado)
        {
            GameObject clone = Instantiate(Jugadores[ContadorNormal].Jugador, Ruta);

            clone.GetComponent<bl_HeatLookMecanim>().enabled = false;

            if (Jugadores[ContadorNormal].Desbloqueado)
            {
                BotonDesbloqueado.SetActive(true);
            }
            else
            {
                BotonDesbloqueado.SetActive(false);
            }
        }else if (ContadorNormal > 0)
        {
            AtrasNormal();
        }else
        {
            SiguienteNormal();
        }
    }



    public void IniciarLegendario()
    {
        ModoNormal = false;
        ModoLegendario = true;
        ContadorLegendario = 0;

        if (Ruta.childCount > 0)
        {
            for (int i = 0; i < Ruta.childCount; i++)
            {
                Destroy(Ruta.GetChild(i).gameObject);
            }
        }
        GameObject clone = Instantiate(JugadoresL[0].Jugador, Ruta);


        clone.GetComponent<bl_HeatLookMecanim>().enabled = false;

        // Unlike normal mode, the legendary unlock state comes from saved data rather than
        // PersonajeSelector.Desbloqueado.
        if (PadreGuardado.MisDatos.Personajes[0])
        {
            BotonDesbloqueado.SetActive(true);
        }
        else
        {
            BotonDesbloqueado.SetActive(false);
        }
    }

    public void SiguienteLegendario()
    {
        ContadorLegendario++;

        if (ContadorLegendario >= JugadoresL.Count)
        {
            ContadorLegendario = JugadoresL.Count-1;
        }

        // Ruta is emptied here before the Eliminado check, so a skipped entry still clears the
        // preview before the recursive call shows another.
        if (Ruta.childCount > 0)
        {
            for (int i = 0; i < Ruta.childCount; i++)
            {
                Destroy(Ruta.GetChild(i).gameObject);
            }
        }
        if (!JugadoresL[ContadorLegendario].Eliminado)
        {

            GameObject clone = Instantiate(JugadoresL[ContadorLegendario].Jugador, Ruta);

            clone.GetComponent<bl_HeatLookMecanim>().enabled = false;

            if (PadreGuardado.MisDatos.Personajes[ContadorLegendario])
            {
                BotonDesbloqueado.SetActive(true);
            }
            else
            {
                BotonDesbloqueado.SetActive(false);
            }
        }else if (ContadorLegendario < JugadoresL.Count - 1)
        {
            // Same skipping rule as the normal list: move forward past an Eliminado entry, or back
            // from an Eliminado last entry.
            SiguienteLegendario();
        }else
        {
            AtrasLegendario();
        }
    }

    public void AtrasLegendario()
    {
        ContadorLegendario--;

        if (ContadorLegendario <= 0)
        {
            ContadorLegendario = 0;
        }

        if (Ruta.childCount > 0)
        {
            for (int i = 0; i < Ruta.childCount; i++)
            {
                Destroy(Ruta.GetChild(i).gameObject);
            }
        }


        if (!JugadoresL[ContadorLegendario].Eliminado)
        {

            GameObject clone = Instantiate(JugadoresL[ContadorLegendario].Jugador, Ruta);

            clone.GetComponent<bl_HeatLookMecanim>().enabled = false;

            if (PadreGuardado.MisDatos.Personajes[ContadorLegendario])
            {
                BotonDesbloqueado.SetActive(true);
            }
            else
            {
                BotonDesbloqueado.SetActive(false);
            }
        }else if (ContadorLegendario > 0)
        {
            AtrasLegendario();
        }else
        {
            SiguienteLegendario();
        }

    }

    public void Seleccionar()
    {
        if (ModoNormal)
        {
            // Stored as a mode prefix plus Numero. A normal entry with Numero "7" gives "0-7", and
            // legendary uses "1-". If neither mode flag is set, nothing is written, but the scene
            // still changes.
            PlayerPrefs.SetString("Personaje", "0-" + Jugadores[ContadorNormal].Numero);
        }

        if (ModoLegendario)
        {
            PlayerPrefs.SetString("Personaje", "1-" + JugadoresL[ContadorLegendario].Numero);
        }


        // Looks the loader up by its exact instance name, including the (Clone) suffix Unity adds
        // to instantiated objects. GameObject.Find returns null when no object has that name.
        GameObject.Find("Looader Manager(Clone)").GetComponent<LO_SelectStyle>().SetStyle("Stock_Style_Virtual");
        GameObject.Find("Looader Manager(Clone)").GetComponent<LO_LoadScene>().ChangeToScene("lobby");
    }

    

}

/// <summary>
/// One picker entry. Jugador is replaced in Start by its child 1, child 0 descendant, and
/// Desbloqueado is read only in normal mode and defaults to true.
/// </summary>
[System.Serializable]
public class PersonajeSelector
{
    public GameObject Jugador;
    public string Numero;
    public bool Eliminado;
    public bool Desbloqueado=true;
}
