/*
 * Moves its object upward at Velocidad units per second until TiempoMorir seconds run out, then
 * destroys it; Velocidad 1 with the default 2 rises about 2 units.
 */
using UnityEngine;
public class SubirMorirTransform : MonoBehaviour
{
    [SerializeField]
    private float Velocidad;
    [SerializeField]
    private float TiempoMorir = 2f;
    private Transform MiRuta;
    void Update ()
    {
        if (MiRuta == null)
        {
            MiRuta = transform;
        }
        if (TiempoMorir > 0f)
        {
            TiempoMorir -= Time.deltaTime;
            MiRuta.position = MiRuta.position + new Vector3(0, Velocidad, 0) * Time.deltaTime;
        }
        else
        {
            Destroy(this.gameObject);
        }
        
	}
}
