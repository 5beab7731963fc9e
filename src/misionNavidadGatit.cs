/*
 * Tracks five collectible boxes in PlayerPrefs and grants a reward once all five are held.
 * RecogerItem stores the picked-up box. RectificarSiGano then rereads every box key, sends a
 * per-box status log to Mensajito, and starts Gano when all five are set. Gano shows a window for
 * four seconds, sets a reward flag, and calls the CHAT object's SistemaGuardado with 21 and true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnnyNet;

public class MisionNavideña : MonoBehaviour {

    [SerializeField]
    GameObject VentanaGano;


    IEnumerator Gano()
    {
        VentanaGano.SetActive(true);
        PlayerPrefs.SetInt("RecompensaNavideña2018", 1);
        GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosAccesorios(21, true);

        yield return new WaitForSeconds(4);
        VentanaGano.SetActive(false);
    }

    public void RecogerItem(int Id)
    {
        // Any Id is stored, but only 1 to 5 are read by the check.
        PlayerPrefs.SetInt("navi2018-"+Id, 1);
        RectificarSiGano(Id);
    }

    public void RectificarSiGano(int id)
    {
      bool item1 = false;
        bool item2 = false;
        bool item3 = false;
        bool item4 = false;
        bool item5 = false;

        string logExtra = string.Empty;

        // State comes from PlayerPrefs rather than from this call, so boxes picked up in earlier
        // sessions count.
        if (PlayerPrefs.GetInt("navi2018-1") == 1)
        {
            item1 = true;
            logExtra = logExtra + "#--BOX 1 GOT \n";
        }
        else
        {
            logExtra = logExtra + "#--BOX 1 NOT GOT \n";
        }
        if (PlayerPrefs.GetInt("navi2018-2") == 1)
        {
            item2 = true;
            logExtra = logExtra + "#--BOX 2 GOT \n";
        }
        else
        {
            logExtra = logExtra + "#--BOX 2 NOT GOT \n";
        }
        if (PlayerPrefs.GetInt("navi2018-3") == 1)
        {
            item3 = true;
            logExtra = logExtra + "#--BOX 3 GOT \n";
        }
        else
        {
            logExtra = logExtra + "#--BOX 3 NOT GOT \n";
        }
        if (PlayerPrefs.GetInt("navi2018-4") == 1)
        {
            item4 = true;
            logExtra = logExtra + "#--BOX 4 GOT \n";
        }
        else
        {
            logExtra = logExtra + "#--BOX 4 NOT GOT \n";
        }
        if (PlayerPrefs.GetInt("navi2018-5") == 1)
        {
            item5 = true;
            logExtra = logExtra + "#--BOX 5 GOT";
        }
        else
        {
            logExtra = logExtra + "#--BOX 5 NOT GOT";
        }


        bool Ganador;

        if (item1 && item2 && item3 && item4 && item5)
        {
            Ganador = true;
        }
        else
        {
            Ganador = false;
        }


        FindObjectOfType<Mensajito>().RecibirMensaje("CHRISTMAS BOX GOT " +id, logExtra);
        // Because the keys persist, every call made after all five boxes are held starts Gano
        // again.
        if (Ganador)
        {
            StartCoroutine(Gano());
        }
    }
}
