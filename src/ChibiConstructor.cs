/*
 * Steps the skinned mesh through the Bases list, clamping BaseInt at both ends instead of
 * wrapping.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChibiConstructor : MonoBehaviour
{

    public SkinnedMeshRenderer RutaBase;

    public int BaseInt;

    public List<Mesh> Bases = new List<Mesh>();

    



    public void SiguienteBase()
    {
        // With 3 meshes, stepping forward from index 2 gives 3, which clamps back to 2.
        BaseInt += 1;
        if (BaseInt >= Bases.Count)
        {
            BaseInt = Bases.Count - 1;
        }
        RutaBase.sharedMesh = Bases[BaseInt];
    }
    public void AnteriorBase()
    {
        BaseInt -= 1;
        // Clamps at 0, so stepping back from the first mesh stays on it.
        if (BaseInt <= 0)
        {
            BaseInt = 0;
        }
        RutaBase.sharedMesh = Bases[BaseInt];
    }



}
