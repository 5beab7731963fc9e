using UnityEngine;

public class CambiarColorCubito : MonoBehaviour
{
    public Renderer r;
    public Color32 currentColor;

    void Start()
    {
        r = GetComponent<Renderer>();
        currentColor = (Color32)r.material.color;
    }

    public void CambiarColor()
    {
        currentColor = (Color32)Random.ColorHSV();
        r.material.color = currentColor;
    }
}
