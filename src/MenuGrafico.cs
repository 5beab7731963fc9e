using UnityEngine;

/// <summary>
/// The in-game menu of the map: hidden while connecting, shown once the player's character has spawned.
/// </summary>
public class MenuGrafico : MonoBehaviour
{
    [SerializeField]
    private GameObject Menu;

    public void Inicio()
    {
        Menu.SetActive(true);
    }
}
