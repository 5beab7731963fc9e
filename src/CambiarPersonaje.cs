/*
 * Saves this button's character name under the Personaje preference, then reloads the current
 * scene.
 */
using UnityEngine;

public class CambiarPersonaje : MonoBehaviour
{

    [SerializeField] private string Personaje;
    [SerializeField] private GameObject PersoGame;
    private SpawnerJugador PadreSpawner;

    public void Accion()
    {
        PlayerPrefs.SetString("Personaje", Personaje);
        Application.LoadLevel(Application.loadedLevelName);
    }

}
