/*
 * Spawns one instance of the Crearsa prefab on startup, then sets a 60 fps target and the scene's
 * LOD bias.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutomataUi : MonoBehaviour
{

    [SerializeField] private GameObject Crearsa;

    [SerializeField] private float LodBias = 0.5f;


    void Awake()
    {
        Instantiate(Crearsa);
        Application.targetFrameRate = 60;
        QualitySettings.lodBias = LodBias;
        
    }
}
