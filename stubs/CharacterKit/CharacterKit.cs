// Stand-in for the character kit (bl_ classes) with the members this project added: the player's movement
// (AnimacionPoner plays an emote animation), its head-look animator target, the mouse look, and the head-look
// IK that this project extended to move the hands toward two targets.
using UnityEngine;

public partial class bl_PlayerMovement : MonoBehaviour
{
    // Animator states by number, as listed in SetAnimation.
    static readonly string[] Animaciones =
    {
        "Live Idle", "Hit Right Back", "Hit Right Front", "Hit Left Front", "Hit Left Back", "Dive", "Hatch Difusse x2",
        "Spiral Effect", "Flight / Release Effect", "Idle", "Picked", "Ready", "Sleep / Stop Idle", "Sit",
        null, null, null, null, null, null, "Sitia 1 Torreta", "Sitia 2 Torreta", "Sitia 3 Torreta",
    };

    public void AnimacionPoner(int numero)
    {
        if (numero >= 0 && numero < Animaciones.Length && Animaciones[numero] != null)
            GetComponentInChildren<Animator>().Play(Animaciones[numero]);
    }
}

public partial class bl_PlayerAnimator : MonoBehaviour
{
    public Transform mTarget;
}

public partial class bl_MouseLook : MonoBehaviour { }

public partial class bl_HeatLookMecanim : MonoBehaviour
{
    public Transform BrazoLeft, BrazoRight;
    public float ValorLeft, ValorRigth;

    void OnAnimatorIK(int layer)
    {
        var animator = GetComponent<Animator>();
        Mano(animator, AvatarIKGoal.LeftHand, BrazoLeft, ValorLeft);
        Mano(animator, AvatarIKGoal.RightHand, BrazoRight, ValorRigth);
    }

    static void Mano(Animator animator, AvatarIKGoal goal, Transform target, float weight)
    {
        if (target == null) return;
        animator.SetIKPositionWeight(goal, weight);
        animator.SetIKPosition(goal, target.position);
    }
}

/// <summary>The kit's base for networked scripts.</summary>
public partial class bl_PhotonHelper : Photon.PunBehaviour { }
