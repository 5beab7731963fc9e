/*
 * Free-flying camera driven by CnControls input. Mouse axes accumulate yaw and pitch, and the fly
 * axes move it along the camera's facing and side. The Subir and Bajar buttons raise or lower it
 * at climbSpeed.
 */
using UnityEngine;

public class ExtendedFlycam : MonoBehaviour
{
    private float rotationX = 0.0F;
    private float rotationY = 0.0F;

    public float cameraSensitivity = 90;

    public float climbSpeed = 4;

    public float normalMoveSpeed = 10;

    void Update()
    {
        // Degrees per frame are axis times sensitivity times frame time: 1 × 90 × 0.02 gives 1.8.
        rotationX += CnControls.CnInputManager.GetAxis("Mouse X") * cameraSensitivity * Time.deltaTime;
        rotationY += CnControls.CnInputManager.GetAxis("Mouse Y") * cameraSensitivity * Time.deltaTime;
        // Pitch is held in -90 to 90 degrees so the view cannot pass over the vertical and flip.
        rotationY = Mathf.Clamp(rotationY, -90, 90);

        transform.localRotation = Quaternion.AngleAxis(rotationX, Vector3.up);
        transform.localRotation *= Quaternion.AngleAxis(rotationY, Vector3.left);

        transform.position += transform.forward * normalMoveSpeed * CnControls.CnInputManager.GetAxis("VerticalFly") * Time.deltaTime;
        transform.position += transform.right * normalMoveSpeed * CnControls.CnInputManager.GetAxis("HorizontalFly") * Time.deltaTime;

        if (CnControls.CnInputManager.GetButton("Subir"))
        {
            transform.position += transform.up * climbSpeed * Time.deltaTime;
        }

        if (CnControls.CnInputManager.GetButton("Bajar"))
        {
            transform.position -= transform.up * climbSpeed * Time.deltaTime;
        }
    }
}
