/*
 * Runs a mission to find five cats, playable once per calendar day by the same day-and-month check
 * stored in PlayerPrefs. AceptarMision shows the cats and the progress counter. ComenzarMision
 * sends each cat to one of two random points on its route. RecibirGatito marks found cats, updates
 * the count and sets Terminado once all five are in. Talking to the NPC again through
 * DialogoMision then runs Gano, which walks the cats to the NPC, pays rewards, saves the date and
 * finally sets Fin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MisionGatos : MonoBehaviour {

    [Header("ID")]
    [SerializeField]
    string IdMision;

    [Header("NPC")]
    [SerializeField]
    GameObject Npc;

    [Header("Gatitos")]
    [SerializeField]
    SimpleGato Gato1;
    [SerializeField]
    SimpleGato Gato2;
    [SerializeField]
    SimpleGato Gato3;
    [SerializeField]
    SimpleGato Gato4;
    [SerializeField]
    SimpleGato Gato5;


    [Header("Rutas")]
    [SerializeField]
    Transform[] Ruta1;
    [SerializeField]
    Transform[] Ruta2;
    [SerializeField]
    Transform[] Ruta3;
    [SerializeField]
    Transform[] Ruta4;
    [SerializeField]
    Transform[] Ruta5;

    [Header("Colliders")]
    [SerializeField]
    GameObject Coll1;
    [SerializeField]
    GameObject Coll2;
    [SerializeField]
    GameObject Coll3;
    [SerializeField]
    GameObject Coll4;
    [SerializeField]
    GameObject Coll5;




    [Header("Mision")]
    public bool GatoObtenido1;
    public bool GatoObtenido2;
    public bool GatoObtenido3;
    public bool GatoObtenido4;
    public bool GatoObtenido5;
    /// <summary>
    /// While true, DialogoMision no longer opens the acceptance window.
    /// </summary>
    public bool EnProceso;


    [Header("UI")]
    [SerializeField]
    GameObject VentanaUi;
    [SerializeField]
    GameObject VentanaCompletado;
    [SerializeField]
    GameObject VentanaRecompensa;
    [SerializeField]
    GameObject VentanaProgreso;
    [SerializeField]
    GameObject VentanaYaTienesMision;
    [SerializeField]
    Text ProgresoTexto;
    /// <summary>
    /// When true, DialogoMision does nothing; set by Start on a day already played and at the end
    /// of Gano.
    /// </summary>
    public bool Fin;
    [SerializeField]
    GameObject MensajeMisionDisponible;

    [SerializeField]
    GameObject TerminarMisionIndicador;

    public GameObject GatosMision;

    /// <summary>
    /// Set once all five cats are found; DialogoMision starts Gano only while it is true.
    /// </summary>
    public bool Terminado;

    // Use this for initialization
    void Start ()
    {
        // The MisionEnProceso key has no IdMision prefix, so each load writes false to it
        // whichever mission set it.
        PlayerPrefs.SetString("MisionEnProceso", "false");

        GatoObtenido1 = false;
        GatoObtenido2 = false;
        GatoObtenido3 = false;
        GatoObtenido4 = false;
        GatoObtenido5 = false;

        int DiaActual = System.DateTime.Now.Day;
        int DiaGuardado = PlayerPrefs.GetInt(IdMision + "MisionGatitoDia");

        int MesActual = System.DateTime.Now.Month;
        int MesGuardado = PlayerPrefs.GetInt(IdMision + "MisionGatitoMes");

        int ResultadoMes = MesActual - MesGuardado;
        int ResultadoDia = DiaActual - DiaGuardado;

        // Same rule as the coconut mission with its own keys: 0 and 0 means never finished, a
        // different month means available, and the same month and day means done for today.
        if (DiaGuardado == 0 && MesGuardado == 0)
        {
            Debug.Log("MisionDisponible");
            MensajeMisionDisponible.SetActive(true);
        }
        else if (ResultadoMes != 0)
        {
            Debug.Log("MisionDisponible");
            MensajeMisionDisponible.SetActive(true);
        }
        else if (ResultadoDia == 0)
        {
            Debug.Log("NO DISPONIBLE");
            Fin = true;
            MensajeMisionDisponible.SetActive(false);
        }
        else
        {
            Debug.Log("MisionDisponible");
            MensajeMisionDisponible.SetActive(true);
        }

    }

    public void DialogoMision()
    {
        if(Fin==false)
        {
            if (EnProceso == false)
            {
                VentanaUi.SetActive(true);
            }
            // Tested after the EnProceso check, so a finished mission reaches Gano without
            // reopening the acceptance window, since EnProceso stays true.
            if (Terminado == true)
            {
                StartCoroutine(Gano());

            }
        }
   

    }

    public void AceptarMision()
    {
        GatosMision.SetActive(true);
        EnProceso = true;
        MensajeMisionDisponible.SetActive(false);
        VentanaProgreso.SetActive(true);
        ProgresoTexto.text = "0 / 5";
        PlayerPrefs.SetString("MisionEnProceso","true");

    }

    /// <summary>
    /// Values 1 to 5 mark the matching cat; any other value changes no flag but still refreshes the
    /// count and the win check.
    /// </summary>
    public void RecibirGatito(int numerador)
    {
       if(numerador==1)
        {
            GatoObtenido1 = true;
        }

        if (numerador == 2)
        {
            GatoObtenido2 = true;
        }

        if (numerador == 3)
        {
            GatoObtenido3 = true;
        }

        if (numerador == 4)
        {
            GatoObtenido4 = true;
        }

        if (numerador == 5)
        {
            GatoObtenido5 = true;
        }

        ActualizarContadorGatitos();
        RectificarSiGano();
    }

    void ActualizarContadorGatitos()
    {
        // Recounts from all five flags on every call, so finding cats 1 and 3 shows 2 / 5.
        int gatitosobtenidos=0;
        if(GatoObtenido1==true)
        {
            gatitosobtenidos = gatitosobtenidos + 1;
        }
        if (GatoObtenido2 == true)
        {
            gatitosobtenidos = gatitosobtenidos + 1;
        }
        if (GatoObtenido3 == true)
        {
            gatitosobtenidos = gatitosobtenidos + 1;
        }
        if (GatoObtenido4 == true)
        {
            gatitosobtenidos = gatitosobtenidos + 1;
        }
        if (GatoObtenido5 == true)
        {
            gatitosobtenidos = gatitosobtenidos + 1;
        }
        
        ProgresoTexto.text = gatitosobtenidos.ToString()+" / 5";
    }

    void RectificarSiGano()
    {
        // Only marks completion and shows the prompt; rewards wait until the player talks to the
        // NPC again.
        if (GatoObtenido1 == true && GatoObtenido2 == true && GatoObtenido3 == true && GatoObtenido4 == true && GatoObtenido5 == true)
        {
           Debug.Log("GANO");
            Terminado = true;
            VentanaCompletado.SetActive(true);
            TerminarMisionIndicador.SetActive(true);
        }
    }
    IEnumerator Gano()
    {
        TerminarMisionIndicador.SetActive(false);
        MensajeMisionDisponible.SetActive(false);
        VentanaProgreso.SetActive(false);
        // Each cat's Repetidor is passed to StopCoroutine before the cat is retargeted to the NPC.
        StopCoroutine(Gato1.Repetidor);
        StopCoroutine(Gato2.Repetidor);
        StopCoroutine(Gato3.Repetidor);
        StopCoroutine(Gato4.Repetidor);
        StopCoroutine(Gato5.Repetidor);
        Gato1.Target = Npc.transform;
        Gato1.IrAlDestino();
        Gato2.Target = Npc.transform;
        Gato2.IrAlDestino();
        Gato3.Target = Npc.transform;
        Gato3.IrAlDestino();
        Gato4.Target = Npc.transform;
        Gato4.IrAlDestino();
        Gato5.Target = Npc.transform;
        Gato5.IrAlDestino();

        if (GameObject.Find("CHAT") != null)
        {
            // Called with 1 and 100, then with 0 and 250; nothing is saved when no CHAT object
            // exists.
            GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(1, 100, true, false);
            GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(0, 250, true, false);

        }

        //guardo la fecta por si quiere retomar la mision mas adelante
        PlayerPrefs.SetInt(IdMision + "MisionGatitoDia", System.DateTime.Now.Day);
        PlayerPrefs.SetInt(IdMision + "MisionGatitoMes", System.DateTime.Now.Month);
        //o la dejo libre devuelta
        PlayerPrefs.SetString("MisionEnProceso", "false");
        UnnyNet.UnnyNet.ReportAchievements(3, 1, null);
        UnnyNet.UnnyNet.ReportAchievements(5, 1, null);
        UnnyNet.UnnyNet.AddGuildExperience(100, null);
        // Cleared before the wait, so a DialogoMision call during the three seconds cannot start
        // Gano again, and EnProceso keeps the acceptance window closed.
        Terminado = false;
        VentanaRecompensa.SetActive(true);
        yield return new WaitForSeconds(3);
        VentanaRecompensa.SetActive(false);
        // Fin is set only after the reward window closes, which ends all further dialog for this
        // session.
        Fin = true;
    }

    void AchWereReported(string error)
    {
        Debug.Log("archiviment Reportado :)");
    }

    void GuildExperienceReported(string error)
    {
        Debug.Log("experiencia Reportada");
    }

    public void ComenzarMision()
    {
        EnProceso = true;
        // The five collider objects are switched off as the cats start to move.
        Coll1.SetActive(false);
        Coll2.SetActive(false);
        Coll3.SetActive(false);
        Coll4.SetActive(false);
        Coll5.SetActive(false);
        // Random.Range with int bounds excludes the upper bound, so each pick is 0 or 1 and each
        // route array needs at least two points.
        int MoverGato1 = Random.Range(0, 2);
        int MoverGato2 = Random.Range(0, 2);
        int MoverGato3 = Random.Range(0, 2);
        int MoverGato4 = Random.Range(0, 2);
        int MoverGato5 = Random.Range(0, 2);

        

        Gato1.Target = Ruta1[MoverGato1];
        Gato1.IrAlDestino();
        Gato2.Target = Ruta2[MoverGato2];
        Gato2.IrAlDestino();
        Gato3.Target = Ruta3[MoverGato3];
        Gato3.IrAlDestino();
        Gato4.Target = Ruta4[MoverGato4];
        Gato4.IrAlDestino();
        Gato5.Target = Ruta5[MoverGato5];
        Gato5.IrAlDestino();
    }

}
