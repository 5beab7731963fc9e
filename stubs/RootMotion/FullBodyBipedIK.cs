// Stand-in for RootMotion Final IK: the full-body IK component, here only something to be destroyed.
namespace RootMotion.FinalIK
{
    public partial class FullBodyBipedIK : UnityEngine.MonoBehaviour { }
}
