/*
 * Lets a map cube set its own colour through the cached Renderer's material.
 */
using UnityEngine;

namespace Juego1
{
    public class Cubo : MonoBehaviour
    {
        private Renderer rend;

        private void Awake()
        {
            rend = GetComponent<Renderer>();
        }

        public void CambiarColor(Color color)
        {
            rend.material.color = color;
        }
    }
}
