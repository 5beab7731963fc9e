using System.Collections.Generic;

namespace DRARILOR.Skinn.Threading
{
    /// <summary>
    /// Per-vertex smoothing tables of a mesh, handed to MeshMetaData.Smoother: the neighbour ring of each
    /// vertex, the other vertices welded at its position, and its distance to an open edge.
    /// </summary>
    public class MeshDataThread
    {
        public Dictionary<int, int[]> SmoothingIndex = new Dictionary<int, int[]>();
        public Dictionary<int, int[]> WeldedIndex = new Dictionary<int, int[]>();
        public float[] EdgeDistance = new float[0];
    }
}
