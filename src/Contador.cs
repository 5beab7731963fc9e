/*
 * Holds a public player count, nJugadores, as a plain component field.
 */
using UnityEngine;

public class Contador : MonoBehaviour
{
    public int nJugadores;
}
