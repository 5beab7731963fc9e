// Stand-in for the ASMaterialIcon asset (Material Design vector icons for Unity UI): an icon keeps its colour;
// nothing is drawn.
namespace ASMaterialIcon
{
    public class MaterialVectorIcon : UnityEngine.MonoBehaviour
    {
        public UnityEngine.Color color = UnityEngine.Color.white;
    }
}
