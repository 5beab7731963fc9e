/*
 * Runs a timed coconut-collecting mission that can be played once per calendar day. Start counts
 * the coconuts and compares the day and month saved in PlayerPrefs with today's to decide whether
 * the mission is available. ComenzarMision runs a 35-second coroutine while RecibirCoco raises the
 * count. The count then becomes coin and gem rewards, the date is saved, and the rewards go to the
 * CHAT object's SistemaGuardado and to UnnyNet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnnyNet;
using ExitGames.Client.Photon;

public class MisionCocos : MonoBehaviour
{

    [Header("ID")]
    [SerializeField]
    string IdMision;
    /// <summary>
    /// Once true, DialogoMision stops opening the mission window; set in Start when today's mission
    /// is already done, and when a run begins.
    /// </summary>
    public bool  Fin;
    public bool EnProceso;
    public bool Terminado;
    int ContadorCocos;
    [SerializeField]
    GameObject MensajeMisionDisponible;
    [SerializeField]
    GameObject ListadoCocos;
    [SerializeField]
    GameObject VentanaUi;
    [SerializeField]
    GameObject VentanaFinal;
    [SerializeField]
    GameObject VentanaMisionEnProceso;
    [SerializeField]
    Text ContadorTiempo;
    [SerializeField]
    Text CocosTxt;
    [SerializeField]
    Text ResultadoGemasTexto;
    [SerializeField]
    Text ResultadoMonedasTexto;
    [SerializeField]
    Text XpGuild;
    int CocosTotales;
    void Start()
    {
        ContadorCocos = 0;
        // The goal total is the number of direct children of ListadoCocos.
        CocosTotales=ListadoCocos.transform.childCount;
        int DiaActual = System.DateTime.Now.Day;
        // GetInt returns 0 for a missing key, so a saved day and month of 0 means the mission was
        // never finished here.
        int DiaGuardado = PlayerPrefs.GetInt(IdMision + "MisionDia");

        int MesActual = System.DateTime.Now.Month;
        int MesGuardado = PlayerPrefs.GetInt(IdMision + "MisionMes");

        int ResultadoMes = MesActual - MesGuardado;
        int ResultadoDia = DiaActual - DiaGuardado;

        if(DiaGuardado==0 && MesGuardado == 0)
        {
            Debug.Log("MisionDisponible");
            MensajeMisionDisponible.SetActive(true);
        }
        else if(ResultadoMes != 0)
        {
            Debug.Log("MisionDisponible");
            MensajeMisionDisponible.SetActive(true);
        }
        else if(ResultadoDia==0)
        {
            // Reached only when the saved month equals the current one; with day 12 of month 3
            // saved and today also day 12 of month 3, the mission is closed for today.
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
            VentanaUi.SetActive(true);
        }
  
    }

    public void ComenzarMision()
    {
        StartCoroutine(MisionStart());

    }

    IEnumerator MisionStart()
    {
        ListadoCocos.SetActive(true);
        MensajeMisionDisponible.SetActive(false);
        Fin = true;
        CocosTxt.text = ContadorCocos.ToString() + "/" + CocosTotales.ToString();
        VentanaMisionEnProceso.SetActive(true);
        // Each tick waits one second before writing i, so the label reads 0s through 34s.
        for (int i = 0; i < 35; i++)
        {
            yield return new WaitForSeconds(1);
            ContadorTiempo.text = i.ToString() + "s";
        }
        ListadoCocos.SetActive(false);
        // With 7 coconuts this gives 35 coins and 14 gems.
        int MonedasResultado = ContadorCocos * 5;
        int GemasResultado = ContadorCocos * 2;
        ResultadoGemasTexto.text = GemasResultado.ToString();
        ResultadoMonedasTexto.text = MonedasResultado.ToString();
        VentanaFinal.SetActive(true);
        //guardo la fecta por si quiere retomar la mision mas adelante
        PlayerPrefs.SetInt(IdMision + "MisionDia", System.DateTime.Now.Day);
        PlayerPrefs.SetInt(IdMision + "MisionMes", System.DateTime.Now.Month);


        VentanaMisionEnProceso.SetActive(false);

   

        // Gems are saved only if an object named CHAT exists; the UnnyNet reports below run either
        // way.
        if (GameObject.Find("CHAT") != null)
        {
            GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(1, GemasResultado , true, false);
        }

        UnnyNet.UnnyNet.ReportAchievements(2, 1, null);
        UnnyNet.UnnyNet.ReportAchievements(4, 1, null);

        XpGuild.text = MonedasResultado.ToString();
        // Guild experience equals the coin reward, and the XpGuild label shows that same number.
        UnnyNet.UnnyNet.AddGuildExperience(MonedasResultado, null);




        yield return new WaitForSeconds(2);

        if (GameObject.Find("CHAT") != null)
        {
            // Coins are saved two seconds after gems, passing 0 where the gem call passed 1.
            GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(0, MonedasResultado, true, false);
        }
        yield return new WaitForSeconds(2);
        VentanaFinal.SetActive(false);
    }

    void AchWereReported(string error)
    {
        Debug.Log("archiviment Reportado :)");
    }

    void GuildExperienceReported(string error)
    {
        Debug.Log("experiencia Reportada");
    }

    /// <summary>
    /// Adds one coconut and refreshes the progress text; nothing caps the count at CocosTotales.
    /// </summary>
    public void RecibirCoco()
    {
        ContadorCocos++;
        CocosTxt.text=ContadorCocos.ToString()+ "/" + CocosTotales.ToString();
    }
}
