/*
 * Component holding a byte buffer and a Cargo flag for other scripts to read and set.
 */
using UnityEngine;



public class CachePersonaje : MonoBehaviour
{

    public byte[] CachePersonajeb;

    public bool Cargo = false;

}
