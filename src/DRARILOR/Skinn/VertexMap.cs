/*
 * Serializable asset holding a per-vertex index array and the vertex count of the mesh those
 * indices point into, set together through SetMapping.
 */
using UnityEngine;
namespace DRARILOR.Skinn {
  [System.Serializable]
  public class VertexMap : ScriptableObject {

    [HideInInspector]
    public int maxIndex;
    [HideInInspector]
    public int[] mapping = new int[0];

    /// <summary>
    /// Stores the array reference passed in, not a copy; max is the count RuntimeMapping compares
    /// with the character's vertex count.
    /// </summary>
    public void SetMapping(int[] index, int max) {
      this.mapping = index;
      maxIndex = max;
    }
  }
}
