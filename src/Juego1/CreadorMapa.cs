/*
 * Builds one floor as a grid of cubes from a texture, with each pixel becoming a cube centred
 * around the object. A cube takes the pixel's colour, or the room's shared colour from property CM
 * when the pixel is fully transparent. The grid is then scaled, named from a static counter and
 * placed under Nivel.
 */
using UnityEngine;

namespace Juego1
{
    public class CreadorMapa : Photon.PunBehaviour
    {
        public Texture2D mapa;
        public GameObject cubo;
        public int scaleX;
        public int scaleZ;
        public static int nMapa = 0;

        static public int nCubos;
        
        private Color colorMapa;
        private Color colorPixel;
        
        private void Start()
        {
            GenerarMapa();
        }

        private void GenerarMapa()
        {
            colorMapa = GameManager.Instance.coloresMapa[(int) PhotonNetwork.room.CustomProperties["CM"]];
            name = "P" + nMapa++;
            for (int x = 0; x < mapa.width; x++)
            {
                for (int z = 0; z < mapa.height; z++)
                {
                    colorPixel = mapa.GetPixel(x, z);
                    // Integer halving centres the grid: width 10 puts x at -5 to 4.
                    Cubo miCubo = Instantiate(cubo,
                            new Vector3(x - mapa.width / 2, transform.position.y, z - mapa.height / 2),
                            Quaternion.identity)
                        .GetComponent<Cubo>();
                    miCubo.name = string.Empty + nCubos++;
                    miCubo.transform.parent = transform; 
                    if (colorPixel.a == 0)
                        miCubo.CambiarColor(colorMapa);
                    else
                        miCubo.CambiarColor(colorPixel);
                }
            }
            // The cubes are already children, so scaling here stretches the whole grid along X and
            // Z.
            transform.localScale = new Vector3(scaleX, transform.localScale.y, scaleZ);
            transform.parent = GameObject.Find("Nivel").transform;
        }
    }
}
