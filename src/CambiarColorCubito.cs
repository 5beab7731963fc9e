/*
 * Caches the renderer's material colour at start, and CambiarColor replaces that colour with a
 * random HSV colour.
 */
using UnityEngine;

public class CambiarColorCubito : MonoBehaviour
{
    public Renderer r;
    public Color32 currentColor;

    void Start()
    {
        r = GetComponent<Renderer>();
        currentColor = r.material.color;
    }

    public void CambiarColor()
    {
        currentColor = Random.ColorHSV();
        r.material.color = currentColor;
    }
}
