/*
 * Grants achievement rewards through UnnyNet. Start sets a completed-achievement callback that
 * passes the id to RecibirLogro, then RectificarTodosMapas marks the loaded scene as visited in
 * PlayerPrefs and reports achievement 12 once all ten map flags read "true". RecibirLogro reports
 * achievement 15 and starts a coroutine for the id. That coroutine shows the reward window, writes
 * the two amounts to the texts, credits the same amounts through the SistemaGuardado component on
 * the "CHAT" object, and hides the window after three seconds.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnnyNet;

public class LogrosUnnyNet : MonoBehaviour
{

	/// <summary>
	/// Parent window, shown and hidden together with Logro_Venatana for each reward.
	/// </summary>
	[SerializeField]
	[Header("Ventana Primaria")]
	private GameObject VentanaPadreRecompensa;
	[SerializeField]
	[Header("Ventana Secundarias")]
	private GameObject Logro_Venatana;
	/// <summary>
	/// CoronasT and OroT show the amounts passed to ActualizarDatosCoins with first argument 2 and
	/// 0 respectively.
	/// </summary>
	[SerializeField]
	private Text CoronasT;
	[SerializeField]
	private Text OroT;

	void Start()
	{
		// Assigning to this static field replaces any handler set earlier; prms["ach_id"] carries
		// the completed achievement's id as a string.
		UnnyNet.UnnyNetBase.m_OnAchievementCompleted = prms =>
		{
			Debug.Log("On Achievement Completed by id " + prms["ach_id"]);
			RecibirLogro(prms["ach_id"]);
		};
		// Runs once per Start, so the visit flag is set on the first load of each listed scene.
		RectificarTodosMapas();

	}
	void RecibirLogro(string Id)
	{

		// Reports achievement 15 with arguments 1 and null on every callback, before the id is
		// examined.
		UnnyNet.UnnyNet.ReportAchievements(15, 1, null);

		// Id "15" gets its own coroutine with a 3.5 s delay; every other id goes to Logro.
		if (Id == "15")
		{

			StartCoroutine(Logro15());
		}
		else
		{

			StartCoroutine(Logro(Id));
		}
	}

	void RectificarTodosMapas()
	{
		int Recompensa = 0;
		// Each block maps one scene name to one key: Asia→Mapa1Logro, Cine→2, Club Night→3,
		// Island→4, lobby→5, Mansionn→6, Museum→7, Playa→8, School→9, Terrace→10. An unset key is
		// written as "true"; an already set key only increments Recompensa.
		if (Application.loadedLevelName == "Asia")
        {
			if (PlayerPrefs.GetString("Mapa1Logro") == "true")
            {
				Recompensa++;
            }
			else
            {
				PlayerPrefs.SetString("Mapa1Logro", "true");
             }
        }
		if (Application.loadedLevelName == "Cine")
		{
			if (PlayerPrefs.GetString("Mapa2Logro") == "true")
			{
				Recompensa++;
			}
			else
			{
				PlayerPrefs.SetString("Mapa2Logro", "true");
			}
		}
		if (Application.loadedLevelName == "Club Night")
		{
			if (PlayerPrefs.GetString("Mapa3Logro") == "true")
			{
				Recompensa++;
			}
			else
			{
				PlayerPrefs.SetString("Mapa3Logro", "true");
			}
		}
		if (Application.loadedLevelName == "Island")
		{
			if (PlayerPrefs.GetString("Mapa4Logro") == "true")
			{
				Recompensa++;
			}
			else
			{
				PlayerPrefs.SetString("Mapa4Logro", "true");
			}
		}
		if (Application.loadedLevelName == "lobby")
		{
			if (PlayerPrefs.GetString("Mapa5Logro") == "true")
			{
				Recompensa++;
			}
			else
			{
				PlayerPrefs.SetString("Mapa5Logro", "true");
			}
		}
		if (Application.loadedLevelName == "Mansionn")
		{
			if (PlayerPrefs.GetString("Mapa6Logro") == "true")
			{
				Recompensa++;
			}
			else
			{
				PlayerPrefs.SetString("Mapa6Logro", "true");
			}
		}
		if (Application.loadedLevelName == "Museum")
		{
			if (PlayerPrefs.GetString("Mapa7Logro") == "true")
			{
				Recompensa++;
			}
			else
			{
				PlayerPrefs.SetString("Mapa7Logro", "true");
			}
		}
		if (Application.loadedLevelName == "Playa")
		{
			if (PlayerPrefs.GetString("Mapa8Logro") == "true")
			{
				Recompensa++;
			}
			else
			{
				PlayerPrefs.SetString("Mapa8Logro", "true");
			}
		}
		if (Application.loadedLevelName == "School")
		{

			if (PlayerPrefs.GetString("Mapa9Logro") == "true")
			{
				Recompensa++;
			}
			else
			{
				PlayerPrefs.SetString("Mapa9Logro", "true");
			}
		}
		if (Application.loadedLevelName == "Terrace")
		{
			if (PlayerPrefs.GetString("Mapa10Logro") == "true")
			{
				Recompensa++;
				
			}
			else
			{
				PlayerPrefs.SetString("Mapa10Logro", "true");

			}
		}
		// Recompensa is reset here, so only the loop's recount of all ten keys decides the report.
		// Example: keys 1–9 already "true" and the scene is "Terrace"; Mapa10Logro is written
		// above, the loop counts 10, and achievement 12 is reported.
		Recompensa = 0;
		for (int i = 1; i <= 10; i++)
		{
			if (PlayerPrefs.GetString("Mapa" + i + "Logro") == "true")
			{
				Recompensa++;
			}
		}
		// Reported on every Start once all ten flags are set, not only on the first time.
		if (Recompensa == 10)
		{
			UnnyNet.UnnyNet.ReportAchievements(12, 1, null);
		}


	}


	/// <summary>
	/// Waits 3.5 s, then shows the window for 3 s, crediting 850 with argument 2 and 3000 with
	/// argument 0.
	/// </summary>
	IEnumerator Logro15()
	{
		yield return new WaitForSeconds(3.5f);
		VentanaPadreRecompensa.SetActive(true);
		Logro_Venatana.SetActive(true);
		CoronasT.text = "850";
		// GameObject.Find returns null if no object named "CHAT" exists, and the GetComponent call
		// then throws, ending the coroutine with the window left open.
		GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(2, 850, true, false);
		GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(0,3000, true, false);
		OroT.text = "3000";
		yield return new WaitForSeconds(3);
		Logro_Venatana.SetActive(false);
		VentanaPadreRecompensa.SetActive(false);

	}


	/// <summary>
	/// Ids "2" to "5" wait 4 s before the window appears; the rest show it at once. Ids 1–14 each
	/// set both texts and credit the same numbers. Any other id shows the window with the previous
	/// texts and credits nothing. Example: id "4" shows 125 and 700 after 4 s, then hides 3 s
	/// later.
	/// </summary>
	IEnumerator Logro(string Id)
	{
		// Ids are compared as exact strings, so a value such as "02" matches no branch.
		if (Id == "2" || Id == "3" || Id == "4" || Id == "5")
		{
			yield return new WaitForSeconds(4);

		}
		VentanaPadreRecompensa.SetActive(true);
		Logro_Venatana.SetActive(true);
		if (Id == "1")
		{

			CoronasT.text = "25";
			GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(2, 25, true, false);
			GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(0, 150, true, false);
			OroT.text = "150";

		}
		else if (Id == "2")
		{

			CoronasT.text = "25";
			GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(2, 25, true, false);
			GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(0, 150, true, false);
			OroT.text = "150";
		}
		else if (Id == "3")
		{
			CoronasT.text = "50";
			GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(2, 50, true, false);
			GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(0, 300, true, false);
			OroT.text = "300";
		}
		else if (Id == "4")
		{
			CoronasT.text = "125";
			GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(2, 125, true, false);
			GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(0, 700, true, false);
			OroT.text = "700";
		}
		else if (Id == "5")
		{
			CoronasT.text = "250";
			GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(2, 250, true, false);
			GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(0, 1250, true, false);
			OroT.text = "1250";
		}
		else if (Id == "6")
		{
			CoronasT.text = "75";
			GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(2, 75, true, false);
			GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(0, 400, true, false);
			OroT.text = "400";

		}
		else if (Id == "7")
		{
			CoronasT.text = "400";
			GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(2, 400, true, false);
			GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(0, 1500, true, false);
			OroT.text = "1500";

		}
		else if (Id == "8")
		{
			CoronasT.text = "450";
			GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(2, 450, true, false);
			GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(0, 1600, true, false);
			OroT.text = "1600";

		}
		else if (Id == "9")
		{
			CoronasT.text = "1250";
			GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(2, 1250, true, false);
			GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(0, 3500, true, false);
			OroT.text = "3500";

		}
		else if (Id == "10")
		{
			CoronasT.text = "150";
			GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(2, 150, true, false);
			GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(0, 800, true, false);
			OroT.text = "800";

		}
		else if (Id == "11")
		{
			CoronasT.text = "700";
			GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(2, 700, true, false);
			GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(0, 2500, true, false);
			OroT.text = "2500";

		}
		else if (Id == "12")
		{
			CoronasT.text = "25";
			GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(2, 25, true, false);
			GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(0, 150, true, false);
			OroT.text = "150";
		}
		else if (Id == "13")
		{
			CoronasT.text = "300";
			GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(2, 300, true, false);
			GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(0, 900, true, false);
			OroT.text = "900";

		}
		else if (Id == "14")
		{
			CoronasT.text = "1000";
			GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(2, 1000, true, false);
			GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(0, 3000, true, false);
			OroT.text = "3000";

		}
		// The window stays up 3 s after it was shown, whichever branch ran.
		yield return new WaitForSeconds(3);
		Logro_Venatana.SetActive(false);
		VentanaPadreRecompensa.SetActive(false);

	}
}
