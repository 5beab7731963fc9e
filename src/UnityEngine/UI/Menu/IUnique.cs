/*
 * An empty abstract MonoBehaviour base in the menu namespace.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UnityEngine.UI.Menu
{
    public abstract class IUnique : MonoBehaviour
    {
    }
}
