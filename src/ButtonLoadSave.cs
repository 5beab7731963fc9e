/*
 * At Start, enables the button only if the saved Complementos flag at index Numerador, read from
 * SistemaGuardado on the "CHAT" object, is true.
 */
using UnityEngine;
using UnityEngine.UI;


public class ButtonLoadSave : MonoBehaviour
{
    [SerializeField] private Button Esto = null;
    [SerializeField] private int Numerador = 0;

    // Start is called before the first frame update
    void Start()
    {
        if (GameObject.Find("CHAT").GetComponent<SistemaGuardado>().MisDatos.Complementos[Numerador])
        {
            Esto.interactable = true;
        }
        else
        {
            Esto.interactable = false;
        }
    }
}
