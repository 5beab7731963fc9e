/*
 * Provides brute-force nearest-vertex and range queries over vertex arrays, plus two point-to-line
 * distance helpers. Each query scans the whole array, so its cost grows with array length for each
 * vertex queried. Nearest-point searches skip candidates at the queried position, and several also
 * filter by bone exclusion, exact UV, a region label or a maximum distance.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRARILOR.Skinn
{
    //Helper calclautions
    public class VertexSorting
    {
        public static float MinVertexDistance = 0.005f;
       
        public static Vector3 DefualtQuatrentSize = new Vector3(2f, 2f, 2f);
        public static int MaxQuatrentSize = 10;
        
        /// <summary>
        /// This is slightly forgiving as it offsets the UV data of the vertex based on texture size.
        /// </summary>
        public static float UVTolerance = 0.0000001f;
        /// <summary>
        /// This ensures that the vector that is being checked against is not a vector that has been welded to the vecotr that espresents it 
        /// This is nessary to ensure that the vertex data we have collected is close enough to be an accurate comparison, 
        /// but no so close that it would return the vector that has been welded to it.
        /// </summary>
        public static float WeldedTolerance = 0.0000000001f;

        /// <summary>
        /// Starts from new Mapping(-1), and VertexSortingThreaded treats m_index -1 as not found. A
        /// candidate must match the UV when targetUVs is given, must have no weighted bone flagged
        /// as excluded, must lie within range, and must not sit at the queried position.
        /// targetBoneWeights and targetUVs must be at least as long as vertices.
        /// </summary>
        public static Mapping GetClosestIndex(Vector3[] vertices, Vector3 vertex, BoneWeight[] targetBoneWeights, bool[] m_excludeBones, float range, Vector2 uv, Vector2[] targetUVs = null)
        {
            Mapping Current = new Mapping(-1);
            float closest = Mathf.Infinity;
            for (int i = 0; i < vertices.Length; i++)
            {
                if (targetUVs != null)
                {
                    // Uses Unity's Vector2 equality, which treats very close UVs as equal.
                    if (targetUVs[i] != uv) continue;
                }

                if (IsExcludedVertex(targetBoneWeights[i], m_excludeBones)) continue;
                float distance = Vector3.Distance(vertex, vertices[i]);
                // Only strictly greater distances fail, so a vertex exactly at range still
                // qualifies.
                if (distance > range) continue;

                // Unity's Vector3 inequality is approximate, so a target within about 1e-5 of the
                // query counts as the same point and is skipped.
                if (distance < closest && vertices[i] != vertex)
                {
                    closest = distance;
                    Current.m_index = i;
                    Current.m_distance = closest;

                }
            }

            return Current;
        }
        /// <summary>
        /// Searches only the listed target indices and skips negative ones, with no range or bone
        /// filter. It keeps the starting Mapping(-1) values when nothing qualifies.
        /// </summary>
        public static Mapping GetClosestIndex(Vector3[] vertices, Vector3 vertex, int[] indexs)
        {
            
            Mapping Current = new Mapping(-1);
            float closest = Mathf.Infinity;

            for (int i = 0; i < indexs.Length; i++)
            {
                if (indexs[i] < 0) continue;
                float distance = Vector3.Distance(vertex, vertices[indexs[i]]);
                if (distance < closest && vertices[indexs[i]] != vertex)
                {
                    closest = distance;
                    Current.m_index = indexs[i];
                    Current.m_distance = distance;
                }
            }

            return Current;
        }
        
        /// <summary>
        /// returns the index of the closest vertex
        /// </summary>
        public static int GetClosestIndex(Vector3[] vertices, Vector3 vertex)
        {
            // Starts at 0, so an empty array or one whose entries all equal the vertex returns 0
            // rather than a not-found marker. Squared distance keeps the same order without a
            // square root.
            int Current = 0;
            float closest = Mathf.Infinity;
            for (int i = 0; i < vertices.Length; i++)
            {
                float distance = (vertex - vertices[i]).sqrMagnitude;
                if (distance < closest && vertices[i] != vertex)
                {
                    closest = distance;
                    Current = i;
                }
            }

            return Current;
        }

        /// <summary>
        /// Same filtered search as the first overload, but limited to vertices whose label in
        /// quadrents equals q. The starting Mapping is built with -2 instead of -1, and quadrents
        /// must cover every vertex.
        /// </summary>
        public static Mapping GetClosestQ(Vector3[] vertices, int[] quadrents, int q, Vector3 vertex, BoneWeight[] targetBoneWeights, bool[] m_excludeBones, float range)
        {
            Mapping Current = new Mapping(-2);
            float closest = Mathf.Infinity;
            for (int i = 0; i < vertices.Length; i++)
            {
                if (quadrents[i] != q) continue;
                if (IsExcludedVertex(targetBoneWeights[i], m_excludeBones)) continue;
                float distance = Vector3.Distance(vertex, vertices[i]);
                if (distance > range) continue;

                if (distance < closest && vertices[i] != vertex)
                {
                    closest = distance;
                    Current.m_index = i;
                    Current.m_distance = closest;
                    
                }
            }

            return Current;
        }

        /// <summary>
        /// Same scan as the integer GetClosestIndex: returns the nearest index, or 0 when nothing
        /// qualifies.
        /// </summary>
        public static int GetQ(Vector3[] vertices, Vector3 vertex)
        {
            int Current = 0;
            float closest = Mathf.Infinity;
            for (int i = 0; i < vertices.Length; i++)
            {
                float distance = (vertex - vertices[i]).sqrMagnitude;
                if (distance < closest && vertices[i] != vertex)
                {
                    closest = distance;
                    Current = i;
                }
            }

            return Current;
        }

        /// <summary>
        /// A vertex is excluded when any of its four slots with positive weight points at a flagged
        /// bone; zero-weight slots are ignored even if flagged. Example: 0.7 on bone 2 and 0.3 on
        /// bone 5 with only excluded[5] set is excluded. The array must cover every bone index
        /// used.
        /// </summary>
        public static bool IsExcludedVertex(BoneWeight bw, bool[] excluded)
        {
            if (bw.weight0 > 0 && excluded[bw.boneIndex0]) return true;
            if (bw.weight1 > 0 && excluded[bw.boneIndex1]) return true;
            if (bw.weight2 > 0 && excluded[bw.boneIndex2]) return true;
            if (bw.weight3 > 0 && excluded[bw.boneIndex3]) return true;
            return false;
        }

        /// <summary>
        /// Returns the indices strictly closer than range to verts[index], leaving out index itself
        /// and any vertex at the same position.
        /// </summary>
        public static int[] GetVertsInRange(Vector3[] verts, int index, float range)
        {
            List<int> localVerts = new List<int>(0);
            for (int i = 0; i < verts.Length; i++)
            {
                if (i == index) continue;
                if(verts[i] == verts[index]) continue;
                float dist = Vector3.Distance(verts[index], verts[i]);
                if (dist < range)
                {
                    
                    localVerts.Add(i);
                }
            }

            return localVerts.ToArray();
        }

        /// <summary>
        /// allowIndex true keeps vertices at the same position as verts[index]; index itself is
        /// left out either way.
        /// </summary>
        public static int[] GetVertsInRange(Vector3[] verts, int index, float range, bool allowIndex)
        {
            List<int> localVerts = new List<int>(0);
            for (int i = 0; i < verts.Length; i++)
            {
                if (i == index) continue;
                if (!allowIndex && verts[i] == verts[index]) continue;
                float dist = Vector3.Distance(verts[index], verts[i]);
                if (dist < range)
                {

                    localVerts.Add(i);
                }
            }

            return localVerts.ToArray();
        }
        /// <summary>
        /// Gets vertex id's within the specified area
        /// </summary>
        public static int[] GetVertsInRange(Vector3[] verts, int index, float range, int max)
        {
            List<int> localVerts = new List<int>(0);
            for (int i = 0; i < verts.Length; i++)
            {
                // The count check runs before the tests, so at most max indices come back, and max
                // 0 returns an empty array.
                if(localVerts.Count >= max) return localVerts.ToArray();
                if (i == index) continue;
                if (verts[i] == verts[index]) continue;
                float dist = Vector3.Distance(verts[index], verts[i]);
                if (dist < range)
                {

                    localVerts.Add(i);
                }
            }

            return localVerts.ToArray();
        }

        /// <summary>
        /// Gets vertex id's within the specified area and within the cuadrent
        /// </summary>
        public static int[] GetVertsInRange(Vector3[] verts, int index, float range, int[] q)
        {
            List<int> localVerts = new List<int>(0);
            for (int i = 0; i < verts.Length; i++)
            {
                // When q is given, only vertices with the same label as verts[index] are
                // considered; null turns the filter off.
                if(q != null)
                {
                    if (q[i] != q[index]) continue;
                }
                
                if (i == index) continue;
                if (verts[i] == verts[index]) continue;
                float dist = Vector3.Distance(verts[index], verts[i]);
                if (dist < range)
                {

                    localVerts.Add(i);
                }
            }

            return localVerts.ToArray();
        }
    
        /// <summary>
        /// Distance from c to segment a–b: c is projected onto the line, and the nearer endpoint is
        /// used when the projection falls before a or past b. Example: a (0,0,0), b (2,0,0), c
        /// (1,1,0) gives 1; c (3,1,0) projects past b and gives √2. If a equals b, AB is zero and
        /// the result is the distance from a to c.
        /// </summary>
        public static float DistanceToEdge(Vector3 a, Vector3 b, Vector3 c)
        {
            Vector3 AC = c - a;
            Vector3 AB = (b - a).normalized;

            float Dist = Vector3.Distance(a,b);

            float Target = Vector3.Dot(AB, AC);
        
            if (Target <= 0)
            {
                return Vector3.Distance(a, c);
            }
            else if (Target >= Dist)
            {
                return Vector3.Distance(b, c);
            }

            Vector3 AD = AB * Target;
        
            return Vector3.Distance(a + AD, c);
        }

        /// <summary>
        /// Returns the perpendicular distance from point to the line through origin, not a point.
        /// The direction must be unit length. Example: origin zero, direction (1,0,0) and point
        /// (5,3,0) give 3.
        /// </summary>
        public static float ClosestPointOnLine(Vector3 origin, Vector3 direction, Vector3 point)
        {
            var lhs = origin - point;
            var dotP = Vector3.Dot(lhs, direction);
            var newVector = lhs - dotP * direction;
            return newVector.magnitude;
        }
    }
}
