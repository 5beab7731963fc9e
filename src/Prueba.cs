using System.Collections; 
using UnityEngine;
using System.Runtime.InteropServices;
public class Prueba : MonoBehaviour
{
    public bool[] Listado;


    private void Start()
    {
        // Logs the marshalled size of a byte and the bytes Listado takes packed as bits in a BitArray.
        BitArray ba = new BitArray (Listado);
        byte nuevo = 125;
        Debug.Log(Marshal.SizeOf(nuevo));
        Debug.Log((ba.Length + 7) / 8);
    }
}
