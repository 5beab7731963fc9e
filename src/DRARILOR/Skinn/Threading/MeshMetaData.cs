/*
 * Groups lookup data for smoothing a mesh: two int-keyed index tables, an edge distance array and
 * a few tuning values. IsValid checks that all three collections have one entry per vertex of a
 * given mesh.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRARILOR.Skinn.Threading
{
    public class MeshMetaData 
    {

        public MeshMetaData()
        {
             
        }

        public class Smoother
        {
            public Dictionary<int, int[]> SmoothingIndex;
            public Dictionary<int, int[]> WeldedIndex;
            public float[] EdgeDistance;

            /// <summary>
            /// These defaults apply to both constructors; neither constructor assigns them.
            /// </summary>
            public float shell = 0.05f;
            public float minBoneWeight = 0.1f;
            public bool dualPasses;
            public Smoother()
            {
                this.SmoothingIndex = new Dictionary<int, int[]>();
                this.WeldedIndex = new Dictionary<int, int[]>();
                this.EdgeDistance = new float[0];
            }

            /// <summary>
            /// Takes the three collections from the given MeshDataThread instead of creating empty
            /// ones.
            /// </summary>
            public Smoother(MeshDataThread metaData)
            {
                this.SmoothingIndex = metaData.SmoothingIndex;
                this.WeldedIndex = metaData.WeldedIndex;
                this.EdgeDistance = metaData.EdgeDistance;
            }

            public bool IsValid(Mesh mesh)
            {
                if ( mesh == null ) return false;
                // Valid only when both dictionaries and the array each have exactly
                // mesh.vertexCount entries; the empty collections from the default constructor
                // pass only for a mesh with no vertices.
                if ( this.WeldedIndex.Count == this.SmoothingIndex.Count && this.WeldedIndex.Count == this.EdgeDistance.Length && this.EdgeDistance.Length == mesh.vertexCount)
			    {
				    return true;
			    }
                return false;
            }
        }
    }
}
