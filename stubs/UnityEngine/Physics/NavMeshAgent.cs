// Stand-in for the Unity engine (UnityEngine.AI): NavMeshAgent. There is no navigation mesh: each frame the
// agent walks straight toward its destination at its speed, facing where it goes, until it arrives or is stopped.
namespace UnityEngine.AI
{
    // A MonoBehaviour here (a Behaviour in Unity) so that the frames reach it.
    public partial class NavMeshAgent : MonoBehaviour
    {
        Vector3? m_destination;
        bool m_stopped;

        public float speed { get; set; } = 3.5f;
        public Vector3 velocity { get; private set; }

        public bool SetDestination(Vector3 target) { m_destination = target; return true; }
        public void Stop() => m_stopped = true;
        public void Resume() => m_stopped = false;

        void Update()
        {
            velocity = Vector3.zero;
            if (m_stopped || m_destination == null) return;
            Vector3 from = transform.position, to = Vector3.MoveTowards(from, m_destination.Value, speed * Time.deltaTime);
            if (to == from) return;
            velocity = (to - from) / Time.deltaTime;
            var flat = new Vector3(velocity.x, 0, velocity.z);
            if (flat.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(flat);
            transform.position = to;
        }
    }
}
