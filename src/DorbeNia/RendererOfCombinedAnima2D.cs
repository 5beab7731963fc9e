/*
 * Empty component that Unity also runs in edit mode; it adds no fields or behavior.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace DorbeNia
{
    [ExecuteInEditMode]
    public class RendererOfCombinedAnima2D : MonoBehaviour
    {

    }
}
