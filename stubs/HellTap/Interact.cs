// Stand-in for the HellTap Interaction Kit: the Interact component with its local int variables (slots the
// scripts read and write).
namespace HellTap.InteractionKit
{
    public partial class Interact : UnityEngine.MonoBehaviour
    {
        public int[] localIntVariables = new int[1];
    }
}
