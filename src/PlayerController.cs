using UnityEngine;

/// <summary>
/// On the root of a player that carries weapons: the weapons fire only once its round has started. The round starts
/// for the player who owns the avatar; the other players' copies stay not started and only play what is sent to them.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public bool isStarted;

    void Start()
    {
        if (!GetComponent<PhotonView>().isMine) return;
        isStarted = true;
        WeaponManager weapons = GetComponent<WeaponManager>();
        if (weapons != null) weapons.Init();
    }
}
