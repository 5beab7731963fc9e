using System.Collections; 
using UnityEngine;
using System.Runtime.InteropServices;
public class Prueba : MonoBehaviour
{
    public bool[] Listado;


    private void Start()
    {
        // Logs the marshalled sizes of a byte and a BitArray built from Listado.
        BitArray ba = new BitArray (Listado);
        byte nuevo = 125;
        Debug.Log(Marshal.SizeOf(nuevo));
        Debug.Log(Marshal.SizeOf(ba));
    }
}
