using UnityEngine;

/// <summary>
/// The hit points of a player or target that weapons can hit (Gun finds it on the hit object's root). Each
/// client applies the damage: the shooter at once, the others through DamageRPC.
/// </summary>
public class Health : MonoBehaviour
{
    public float MaxHealth = 100f;
    public float CurrentHealth = 100f;
    // Quien hizo el ultimo daño
    public PhotonPlayer LastAttacker;

    public void Damage(float amount, PhotonPlayer attacker)
    {
        CurrentHealth = Mathf.Max(0f, CurrentHealth - amount);
        LastAttacker = attacker;
    }

    [PunRPC]
    void DamageRPC(float amount, PhotonPlayer attacker)
    {
        Damage(amount, attacker);
    }
}
