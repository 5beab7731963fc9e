/*
 * Sets a 60 fps target and fullscreen 1024×600 on Awake.
 */
using UnityEngine;

public class Resolucion : MonoBehaviour
{
    void Awake()
    {
        Application.targetFrameRate = 60;
        Screen.SetResolution(1024, 600, true);
    }


}
