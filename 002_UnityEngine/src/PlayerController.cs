using UnityEngine;

/// <summary>
/// On the root of a player that carries weapons: the weapons fire only once its round has started.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public bool isStarted;
}
