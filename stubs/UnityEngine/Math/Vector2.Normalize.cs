// Stand-in for the Unity engine (UnityEngine.Vector2): Normalize in place, as Juego1/Jugador caps its speed.
namespace UnityEngine
{
    public partial struct Vector2
    {
        public void Normalize() => this = normalized;
    }
}
