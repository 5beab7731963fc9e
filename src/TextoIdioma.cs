/*
 * Sets the attached UI Text at start to one of four serialized strings, chosen by the stored
 * Idioma number.
 */
using UnityEngine;
using UnityEngine.UI;
public class TextoIdioma : MonoBehaviour
{
    [SerializeField]
    private string Español;
    [SerializeField]
    private string Ingles;
    [SerializeField]
    private string Portugues;
    [SerializeField]
    private string Ruso;
    // Use this for initialization
    void Start()
    {
        // 1 picks Español, 2 Portugues, 3 Ingles and 4 Ruso; any other value, including 0 when
        // Idioma was never saved, falls back to Ingles.
        int Idioma = PlayerPrefs.GetInt("Idioma");
        if (Idioma == 1)
        {
            GetComponent<Text>().text = Español;
        }
        else if (Idioma == 2)
        {
            GetComponent<Text>().text = Portugues;
        }
        else if (Idioma == 3)
        {
            GetComponent<Text>().text = Ingles;
        }
        else if (Idioma == 4)
        {
            GetComponent<Text>().text = Ruso;
        }
        else
        {
            GetComponent<Text>().text = Ingles;
        }
    }
}
