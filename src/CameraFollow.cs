using UnityEngine;

/// <summary>
/// The third-person camera rig: it moves toward CameraFollowObj (a point behind the player) and turns as the
/// player turns. TerceraPersona sets its targets when it builds the rig.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public GameObject CameraFollowObj;
    public Transform Jugador;
    public bl_PlayerMovement PadreMove;
    public float CameraMoveSpeed = 120f;

    void LateUpdate()
    {
        if (CameraFollowObj == null || Jugador == null)
        {
            return;
        }
        transform.position = Vector3.MoveTowards(transform.position, CameraFollowObj.transform.position, CameraMoveSpeed * Time.deltaTime);
        transform.rotation = Jugador.rotation;
    }
}
