/*
 * Awake gives every material on each SkinnedMeshRenderer on this object and its children the
 * serialized NuevoShader, before any Start runs.
 */
using UnityEngine;

public class nuevoShader : MonoBehaviour
{
    [SerializeField] Shader NuevoShader;

    void Awake()
    {
        SkinnedMeshRenderer[] Rederer = GetComponentsInChildren<SkinnedMeshRenderer>();
        for (int i = 0; i < Rederer.Length; i++)
        {
            Material[] Mate = Rederer[i].materials;
            for (int h = 0; h < Mate.Length; h++)
            {
                Mate[h].shader = NuevoShader;
            }
        }
    }
}
