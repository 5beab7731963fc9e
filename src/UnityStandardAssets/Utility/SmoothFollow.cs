using System;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {
        // The target we are following
        [SerializeField]
        private Transform target;
        // The distance in the x-z plane to the target
        [SerializeField]
        private float distance = 10.0f;
        // the height we want the camera to be above the target
        [SerializeField]
        private float height = 5.0f;
        /// <summary>
        /// Per-second rates; multiplied by deltaTime they give the fraction of the gap closed each
        /// frame.
        /// </summary>
        [SerializeField]
        private float rotationDamping;
        [SerializeField]
        private float heightDamping;


        void Start() { }

        // Update is called once per frame
        void LateUpdate()
        {
            // Early out if we don't have a target
            if (!target)
                return;

            // Calculate the current rotation angles
            var wantedRotationAngle = target.eulerAngles.y;
            // Height follows the target's height plus the offset, whatever the target's pitch.
            var wantedHeight = target.position.y + height;

            var currentRotationAngle = transform.eulerAngles.y;
            // Lerp and LerpAngle clamp t at 1, so a large damping snaps at once and 0 never moves.
            var currentHeight = transform.position.y;

            // Damp the rotation around the y-axis
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

            // Damp the height
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

            // Convert the angle into a rotation
            var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target
            transform.position = target.position;
            // Places the camera distance behind the target along the damped yaw, e.g. yaw 0 and
            // distance 10 give 10 units down -z.
            transform.position -= currentRotation * Vector3.forward * distance;

            // Set the height of the camera
            transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

            // Always look at the target
            transform.LookAt(target);
        }
    }
}
