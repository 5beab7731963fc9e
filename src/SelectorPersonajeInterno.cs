/*
 * Unlocks character buttons from saved data and, when one is picked, stores the choice and reloads
 * the current scene.
 */
using UnityEngine;
using UnityEngine.UI;
public class SelectorPersonajeInterno : MonoBehaviour
{
    private SistemaGuardado Padre;
    [SerializeField]
    private Button[] listadoBoton;
    private SpawnerJugador PadreSpawner;
	// Use this for initialization
	void Start ()
    {
        Padre = GameObject.Find("CHAT").GetComponent<SistemaGuardado>();
        for (int i = 0; i < listadoBoton.Length; i++)
        {
            if (listadoBoton[i] != null)
            {
                // Button i takes its state from Personajes[i], so Personajes needs at least as
                // many entries as listadoBoton; null slots are skipped.
                listadoBoton[i].interactable = Padre.MisDatos.Personajes[i];
            }
        }
        
    
    }
    public void RecibirString(string Dato)
    {     
        PlayerPrefs.SetString("Personaje", Dato);  
        // Reloading runs the scene's setup again, so SpawnerJugador spawns the newly stored
        // Personaje.
        Application.LoadLevel(Application.loadedLevelName);
    }
  
	
}
