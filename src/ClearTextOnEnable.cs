/*
 * Empties every listed UI Text each time this component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClearTextOnEnable : MonoBehaviour
{
    public Text[] Texts;
    void OnEnable()
    {
        foreach(Text txt in Texts)
        {
            txt.text = string.Empty;
        }
    }
}
