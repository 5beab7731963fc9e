// Stand-in for the Unity engine: Animator. Nothing is animated: it keeps the state played and the parameters
// set, and each frame runs its object's OnAnimatorIK pass, keeping the IK goals set there.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AvatarIKGoal { LeftFoot = 0, RightFoot = 1, LeftHand = 2, RightHand = 3 }

    // A MonoBehaviour here (a Behaviour in Unity) so that the frames reach its IK pass.
    public partial class Animator : MonoBehaviour
    {
        readonly Dictionary<string, object> m_params = new Dictionary<string, object>();
        readonly Dictionary<AvatarIKGoal, (Vector3 position, float weight)> m_ik = new Dictionary<AvatarIKGoal, (Vector3, float)>();

        /// <summary>Stand-in only: the state last started by Play.</summary>
        public string PlayedState { get; private set; }

        public void Play(string stateName) => PlayedState = stateName;
        public void SetBool(string name, bool value) => m_params[name] = value;
        public bool GetBool(string name) => m_params.TryGetValue(name, out var v) && v is bool b && b;
        public void SetInteger(string name, int value) => m_params[name] = value;
        public int GetInteger(string name) => m_params.TryGetValue(name, out var v) && v is int i ? i : 0;

        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) => m_ik[goal] = (goalPosition, GetIKPositionWeight(goal));
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) => m_ik[goal] = (GetIKPosition(goal), value);
        public Vector3 GetIKPosition(AvatarIKGoal goal) => m_ik.TryGetValue(goal, out var g) ? g.position : Vector3.zero;
        public float GetIKPositionWeight(AvatarIKGoal goal) => m_ik.TryGetValue(goal, out var g) ? g.weight : 0f;

        void LateUpdate()
        {
            foreach (var mb in GetComponents<MonoBehaviour>())
                if (mb != this && mb.isActiveAndEnabled) Engine.CallMessage(mb, "OnAnimatorIK", new object[] { 0 });
        }
    }
}
