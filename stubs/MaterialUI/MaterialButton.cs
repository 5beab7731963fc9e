// Stand-in for the MaterialUI asset: a button keeps whether it can be pressed; nothing is drawn.
namespace MaterialUI
{
    public class MaterialButton : UnityEngine.MonoBehaviour
    {
        public bool interactable = true;
    }
}
