/*
 * Hides its own GameObject at start when the stored Personaje is "0-33".
 */
using UnityEngine;
public class SiEsPersonajeCargado : MonoBehaviour
{
    void Start()
    {
        if (PlayerPrefs.GetString("Personaje") == "0-33")
        {
            gameObject.SetActive(false);
        }
    }
}
