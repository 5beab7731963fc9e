/*
 * Downloads custom VRM characters one at a time, but only when the CargarPersonaje preference is
 * "si". A coroutine runs a pass every three seconds. Each pass rescans the scene for
 * VRMRuntimeLoader components and gives priority to the one flagged Jugador. Once that one has
 * loaded, the pass starts the next loader that has not loaded and has a non-empty UrlRc.
 * Descargando tracks the single download in progress and is cleared only after its YaCargo becomes
 * true, so no second download starts meanwhile.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VRM.Samples;

public class CargarPersonajesExternos : MonoBehaviour
{
    [SerializeField] private VRMRuntimeLoader[] JugadoresCustom;

    private VRMRuntimeLoader Descargando, JugadorPadre;


    private void Start()
    {
        if (PlayerPrefs.GetString("CargarPersonaje") == "si")
        {
            StartCoroutine(Proceso());
        }
    }

    IEnumerator Proceso()
    {


        // This wait is also the polling interval, because the coroutine restarts itself at the
        // end.
        yield return new WaitForSeconds(3f);

        JugadoresCustom = FindObjectsOfType<VRMRuntimeLoader>();

        if(JugadoresCustom.Length > 0)
        {
            for (int i = 0; i < JugadoresCustom.Length; i++)
            {
                // If several loaders are flagged Jugador, the last one in the array wins.
                // JugadorPadre is never cleared, so it stays set in later passes.
                if (JugadoresCustom[i].Jugador)
                {
                    JugadorPadre = JugadoresCustom[i];
                }
            }

            if (JugadorPadre != null)
            {
                if (JugadorPadre.YaCargo)
                {

                    // Frees the slot once the tracked download has finished, so the search below
                    // can pick the next loader.
                    if (Descargando != null && Descargando.YaCargo)
                    {
                        Descargando = null;
                    }


                    if (Descargando == null)
                    {
                        for (int i = 0; i < JugadoresCustom.Length; i++)
                        {
                            if (JugadoresCustom[i].YaCargo == false && JugadoresCustom[i].UrlRc != string.Empty)
                            {
                                Descargando = JugadoresCustom[i];
                                Descargando.IniciarDescarga();
                                break;
                            }
                        }
                    }


                }
                else
                {

                    // While the player's own character has not loaded, no other download is
                    // started.
                    if (JugadorPadre.Descargando)
                    {
                        Debug.Log("En Proceso");
                    }
                    else
                    {
                        JugadorPadre.IniciarDescarga();
                    }

                }
            }
            else
            {
                // With no Jugador loader, the same one-at-a-time queue runs over all loaders.
                if (Descargando != null && Descargando.YaCargo)
                {
                    Descargando = null;
                }


                if (Descargando == null)
                {
                    for (int i = 0; i < JugadoresCustom.Length; i++)
                    {

                        if (JugadoresCustom[i].YaCargo == false && JugadoresCustom[i].UrlRc != string.Empty)
                        {
                            Descargando = JugadoresCustom[i];

                            Descargando.IniciarDescarga();

                            break;
                        }
                    }
                }
            }
            

        }

        // Starts a fresh pass instead of looping, so polling continues for as long as this
        // component runs coroutines.
        StartCoroutine(Proceso());

    }

}
