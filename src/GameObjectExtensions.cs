/*
 * Extension that reports whether a GameObject is active in the scene hierarchy, counting its
 * parents.
 */
using UnityEngine;

public static class GameObjectExtensions
{
    public static bool GetActive(this GameObject target)
    {
        return target.activeInHierarchy;
    }
}
