/*
 * On Awake, applies the configured style name and asks the scene loader to switch to the "menu2"
 * scene.
 */
using UnityEngine;

public class Iniciador : MonoBehaviour
{
    [SerializeField] private LO_SelectStyle PadreEstilo;
    [SerializeField] private string TextoEstilo;
    [SerializeField] private LO_LoadScene Padre;

    private void Awake()
    {
        PadreEstilo.SetStyle(TextoEstilo);
        Padre.ChangeToScene("menu2");
    }
}
