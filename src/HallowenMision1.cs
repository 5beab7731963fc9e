/*
 * Tracks two collection missions and a skin unlock, keeping all progress in PlayerPrefs string
 * flags. Encontrar marks one of ten "Evento-N" keys and EncontrarHueso one of five "EventoH-N"
 * keys, then each recounts every key of its set to refresh the counter fields. When a set is
 * complete, the matching GanarMision method stores a per-mission done flag, grants an accessory
 * through the SistemaGuardado on the "CHAT" object and shows a victory window for three seconds.
 * Once a mission's done flag is "true", its finder returns at once. Abrir reads these flags and
 * the "SkinHalloween" count to fill the three counters and enable the skin button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HallowenMision1 : MonoBehaviour
{
    [SerializeField] private Text ContadorTexto;
    [SerializeField] private Text ContadorTexto1;
    [SerializeField] private Text ContadorTexto2;
    /// <summary>
    /// Counts found in the last recount, 0 to 10 and 0 to 5; they stay 0 until Start runs the two
    /// finders.
    /// </summary>
    [SerializeField] private int Conseguidos;
    [SerializeField] private int Conseguidos1;
    [SerializeField] private GameObject VentanaVictoria1;
    [SerializeField] private GameObject VentanaVictoria2;
    [SerializeField] private GameObject VentanaVictoria3;
    /// <summary>
    /// Set to true by the recounts and never reset, so each flag mirrors a stored key once it has
    /// been seen.
    /// </summary>
    bool Mision0, Mision1, Mision2, Mision3, Mision4, Mision5,
        Mision6, Mision7, Mision8, Mision9;

    bool MisionH0,MisionH1,MisionH2, MisionH3, MisionH4;

    [SerializeField] private Button PadreBotonSkin;

    private void Start()
    {
        // 1000 matches no index, so these calls store nothing and only recount what earlier
        // sessions saved.
        Encontrar(1000);
        EncontrarHueso(1000);
    }

    public void Abrir(){
        // Once a mission is done, its finder no longer recounts, so the text shows the full total
        // from the done flag rather than the field.
        ContadorTexto.text = (PlayerPrefs.GetString("MisionHallowen-1") == "true" ? 10 : Conseguidos).ToString() + "/10";
        ContadorTexto1.text = (PlayerPrefs.GetString("MisionHallowen-2") == "true" ? 5 : Conseguidos1).ToString() + "/5";
        ContadorTexto2.text = PlayerPrefs.GetInt("SkinHalloween").ToString() + "/25";

        // The button is only ever turned on here; with a count under 25 it keeps whatever state
        // the scene gave it.
        if(PlayerPrefs.GetInt("SkinHalloween") >= 25) PadreBotonSkin.interactable= true;
    }
    IEnumerator CargarDSK() {
        VentanaVictoria3.SetActive(true);
        yield return new WaitForSeconds(3);
        VentanaVictoria3.SetActive(false);
    }
    public void DesbloquearSkin(){
        // Character slot 16 is granted only with at least 25 and only while the saved data still
        // marks it as not owned, so repeated presses after unlocking do nothing.
        if(PlayerPrefs.GetInt("SkinHalloween") >= 25 && !GameObject.Find("CHAT").GetComponent<SistemaGuardado>().MisDatos.Personajes[16]){
            GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosPersonaje(16,true);
            StartCoroutine(CargarDSK());
        }
    }

    /// <summary>
    /// Numerador 0 to 4 marks that item; any other value only triggers a recount. A missing key
    /// reads as an empty string, so an unset item never counts.
    /// </summary>
    public void EncontrarHueso(int Numerador)
    {
        if (PlayerPrefs.GetString("MisionHallowen-2") != "true")
        {
            if (Numerador == 0)
            {
                PlayerPrefs.SetString("EventoH-0", "true");
            }
            if (Numerador == 1)
            {
                PlayerPrefs.SetString("EventoH-1", "true");
            }
            if (Numerador == 2)
            {
                PlayerPrefs.SetString("EventoH-2", "true");
            }
            if (Numerador == 3)
            {
                PlayerPrefs.SetString("EventoH-3", "true");
            }
            if (Numerador == 4)
            {
                PlayerPrefs.SetString("EventoH-4", "true");
            }
            // Counting all five keys, rather than incrementing, keeps the total right when an
            // index is reported twice: finding item 2 twice still gives a count of 1.
            int Conseguido = 0;
            if (PlayerPrefs.GetString("EventoH-0") == "true")
            {
                MisionH0 = true;
                Conseguido++;
            }
            if (PlayerPrefs.GetString("EventoH-1") == "true")
            {
                MisionH1 = true;
                Conseguido++;
            }
            if (PlayerPrefs.GetString("EventoH-2") == "true")
            {
                MisionH2 = true;
                Conseguido++;
            }
            if (PlayerPrefs.GetString("EventoH-3") == "true")
            {
                MisionH3 = true;
                Conseguido++;
            }
            if (PlayerPrefs.GetString("EventoH-4") == "true")
            {
                MisionH4 = true;
                Conseguido++;
            }
            Conseguidos1 = Conseguido;
            // All five flags true means the count is 5, and GanarMision2 then sets the done flag
            // that blocks later calls.
            if (MisionH0 == true && MisionH1 == true && MisionH2 == true && MisionH3 == true && MisionH4 == true)
            {
                GanarMision2();
            }
        }
    }
    /// <summary>
    /// Works like EncontrarHueso, but over ten "Evento-N" keys (indices 0 to 9) and the first
    /// mission's done flag.
    /// </summary>
    public void Encontrar(int Numerador) {
        if (PlayerPrefs.GetString("MisionHallowen-1") != "true")
        {
            if (Numerador == 0) {
                PlayerPrefs.SetString("Evento-0","true");
            }
            if (Numerador == 1)
            {
                PlayerPrefs.SetString("Evento-1", "true");
            }
            if (Numerador == 2) {
                PlayerPrefs.SetString("Evento-2","true");
            }
            if (Numerador == 3)
            {
                PlayerPrefs.SetString("Evento-3", "true");
            }
            if (Numerador == 4)
            {
                PlayerPrefs.SetString("Evento-4", "true");
            }
            if (Numerador == 5)
            {
                PlayerPrefs.SetString("Evento-5", "true");
            }
            if (Numerador == 6)
            {
                PlayerPrefs.SetString("Evento-6", "true");
            }
            if (Numerador == 7)
            {
                PlayerPrefs.SetString("Evento-7", "true");
            }
            if (Numerador == 8)
            {
                PlayerPrefs.SetString("Evento-8", "true");
            }
            if (Numerador == 9)
            {
                PlayerPrefs.SetString("Evento-9", "true");
            }

            int Conseguido = 0;

            if (PlayerPrefs.GetString("Evento-0") == "true") {
                Mision0 = true;
                Conseguido++;
            }
            if (PlayerPrefs.GetString("Evento-1") == "true")
            {
                Mision1 = true;
                Conseguido++;
            }
            if (PlayerPrefs.GetString("Evento-2") == "true") {
                Mision2 = true;
                Conseguido++;
            }
            if (PlayerPrefs.GetString("Evento-3") == "true")
            {
                Mision3 = true;
                Conseguido++;
            }
            if (PlayerPrefs.GetString("Evento-4") == "true")
            {
                Mision4 = true;
                Conseguido++;
            }
            if (PlayerPrefs.GetString("Evento-5") == "true")
            {
                Mision5 = true;
                Conseguido++;
            }
            if (PlayerPrefs.GetString("Evento-6") == "true")
            {
                Mision6 = true;
                Conseguido++;
            }
            if (PlayerPrefs.GetString("Evento-7") == "true")
            {
                Mision7 = true;
                Conseguido++;
            }
            if (PlayerPrefs.GetString("Evento-8") == "true")
            {
                Mision8 = true;
                Conseguido++;
            }
            if (PlayerPrefs.GetString("Evento-9") == "true")
            {
                Mision9 = true;
                Conseguido++;
            }

            Conseguidos = Conseguido;

            // Reached only with all ten keys set, for example when index 9 is the last one stored.
            if (Mision0 == true && Mision1 == true && Mision2 == true && Mision3 == true && Mision4 == true && Mision5 == true && Mision6 == true && Mision7 == true && Mision8 == true && Mision9 == true) {
                GanarMision1();
            }
        }
    }
    /// <summary>
    /// The done flag is written before the reward so a later Encontrar call returns early and
    /// cannot grant it again.
    /// </summary>
    void GanarMision1() {
        PlayerPrefs.SetString("MisionHallowen-1","true");
        GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosAccesorios(25,true);
        StartCoroutine(Ganar1());
    }
    void GanarMision2()
    {
        PlayerPrefs.SetString("MisionHallowen-2", "true");
        GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosAccesorios(26, true);
        StartCoroutine(Ganar2());
    }
    /// <summary>
    /// Keeps the window open for three seconds, then repeats the accessory 26 update that
    /// GanarMision2 already made.
    /// </summary>
    IEnumerator Ganar2() {
        VentanaVictoria2.SetActive(true);
        yield return new WaitForSeconds(3);
        VentanaVictoria2.SetActive(false);
        GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosAccesorios(26, true);
    }
    /// <summary>
    /// Same timing as Ganar2, for the first mission's window and accessory 25.
    /// </summary>
    IEnumerator Ganar1()
    {
        VentanaVictoria1.SetActive(true);
        yield return new WaitForSeconds(3);
        VentanaVictoria1.SetActive(false);
        GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosAccesorios(25,true);
    }
}
