// Stand-in for the Unity engine: Rigidbody. A plain motion step each frame: forces and gravity change the
// velocity, the velocity moves the body, and a body whose collider sinks into another solid collider is put back
// on its surface (box overlap of their bounds). No rotation, friction or bounce; mass is 1.
namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    // A MonoBehaviour here (a Component in Unity) so that the frames reach it.
    public partial class Rigidbody : MonoBehaviour
    {
        Vector3 m_accel;

        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Force || mode == ForceMode.Acceleration) m_accel += force;
            else velocity += force;
        }
        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => AddForce(transform.TransformDirection(force), mode);

        void FixedUpdate()
        {
            if (isKinematic) { m_accel = Vector3.zero; return; }
            float dt = Time.deltaTime;
            velocity += (m_accel + (useGravity ? new Vector3(0, -9.81f, 0) : Vector3.zero)) * dt;
            m_accel = Vector3.zero;
            transform.position += velocity * dt;
            foreach (var own in GetComponentsInChildren<Collider>())
            {
                if (own.isTrigger) continue;
                foreach (var other in Physics.Active(Physics.AllLayers))
                    if (!other.isTrigger && other.GetComponentInParent<Rigidbody>() != this) PushOut(own.WorldBounds(), other.WorldBounds());
            }
        }

        // Moves the body out of the other box along the axis of least overlap and stops it going further in.
        void PushOut(Bounds a, Bounds b)
        {
            int axis = -1; float depth = float.MaxValue, sign = 0;
            for (int i = 0; i < 3; i++)
            {
                float up = b.max[i] - a.min[i], down = a.max[i] - b.min[i];
                if (up <= 0 || down <= 0) return;
                if (Mathf.Min(up, down) < depth) { depth = Mathf.Min(up, down); axis = i; sign = up < down ? 1 : -1; }
            }
            Vector3 move = Vector3.zero, v = velocity;
            move[axis] = depth * sign;
            transform.position += move;
            if (v[axis] * sign < 0) { v[axis] = 0; velocity = v; }
        }
    }
}
