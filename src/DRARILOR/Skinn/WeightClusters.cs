/*
 * Groups a skinned mesh's vertices by the bones that weight them, then derives per-bone bounds,
 * per-bone pivot points and per-vertex colours from those groups. Set must run first: it builds
 * one cluster per bone holding (vertex index, weight) pairs, which SetBounds, GetCenters and
 * ColorWeights then read. GetBoundsRoughly gives an axis-aligned box from the per-axis minimum and
 * maximum, reading only a sample of very large arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DRARILOR.Skinn
{
    public class WeightClusters
    {
        /// <summary>
        /// One bone's influence on one vertex: the index into the mesh arrays and that weight.
        /// </summary>
        [Serializable]
        public class WeightInfo
        {
            public int index;
            public float weight;

            public WeightInfo()
            {
                index = 0;
                weight = 0f;
            }

            public WeightInfo(int index, float weight)
            {
                this.index = index;
                this.weight = weight;
            }
        }
        
        [Serializable]
        public class Bones
        {
            public List<WeightInfo> weights = new List<WeightInfo>();
            public Bounds bound = new Bounds();
            public Bones()
            {
                weights = new List<WeightInfo>();
                bound = new Bounds();
            }
        }

        [Serializable]
        public class BoneWeightClusters
        {
            public Bones[] boneClusters = new Bones[0];

            /// <summary>
            /// MeshPivots passes this empty instance to Set, which replaces it entirely.
            /// </summary>
            public BoneWeightClusters()
            {
                boneClusters= new Bones[0];
            }
            
            /// <summary>
            /// Every slot is filled so that Set can add weights without null checks.
            /// </summary>
            public BoneWeightClusters(int count)
            {
                boneClusters= new Bones[count];
                for (int i = 0; i < count; i++)
                {
                    boneClusters[i] = new Bones();
                }
            }
            
        }
        
        /// <summary>
        /// Rebuilds cluster with one slot per bone and adds each vertex to the cluster of every
        /// slot with positive weight, so a vertex weighted to two bones appears twice. Example:
        /// vertex 7 with 0.6 on bone 1 and 0.4 on bone 3 adds (7, 0.6) to cluster 1 and (7, 0.4) to
        /// cluster 3. Every weighted bone index must be below bones.Length.
        /// </summary>
        public static void Set(ref BoneWeightClusters cluster, BoneWeight[] bws, Transform[] bones)
        {
            cluster = new BoneWeightClusters(bones.Length);
            for (int i = 0; i < bws.Length; i++)
            {
                float weight =0 ;

                weight = bws[i].weight0;
                // Zero-weight slots are skipped, so unused slots that point at bone 0 add nothing
                // to its cluster.
                if(weight> 0f)
                {
                    cluster.boneClusters[bws[i].boneIndex0].weights.Add(new WeightInfo(i, weight));
                }
                weight = bws[i].weight1;
                if(weight> 0f)
                {
                    cluster.boneClusters[bws[i].boneIndex1].weights.Add(new WeightInfo(i, weight));
                }
                weight = bws[i].weight2;
                if(weight> 0f )
                {
                    cluster.boneClusters[bws[i].boneIndex2].weights.Add(new WeightInfo(i, weight));
                }
                weight = bws[i].weight3;
                if(weight> 0f)
                {
                    cluster.boneClusters[bws[i].boneIndex3].weights.Add(new WeightInfo(i, weight));
                }
            }

        }
        
        /// <summary>
        /// A minWeight outside (0,1] uses every vertex in the cluster; otherwise only vertices
        /// weighted strictly above it are used. With the default 0.51, when a vertex's weights sum
        /// to 1 it can count for one bone at most. A cluster with no qualifying vertex gets a
        /// zero-size box at the origin.
        /// </summary>
        public static void SetBounds(ref BoneWeightClusters cluster, Vector3[] vertices, float minWeight = 0.51f)
        {
            for (int i = 0; i < cluster.boneClusters.Length; i++)
            {
                Vector3[] verts = new Vector3[0];
                // minWeight exactly 1 takes the filtered branch, and since weights above 1 do not
                // occur in a normalised set, it keeps nothing.
                if (minWeight > 1 || minWeight <= 0)
                {
                    verts = new Vector3[cluster.boneClusters[i].weights.Count];
                    for (int j = 0; j < cluster.boneClusters[i].weights.Count; j++)
                    {
                        verts[j] = vertices[cluster.boneClusters[i].weights[j].index];
                    }
                }
                else
                {
                    List<Vector3> lrg = new List<Vector3>();
                    for (int j = 0; j < cluster.boneClusters[i].weights.Count; j++)
                    {
                        if (minWeight < cluster.boneClusters[i].weights[j].weight)
                        {
                            lrg.Add(vertices[cluster.boneClusters[i].weights[j].index]);
                        }
                    }

                    verts = lrg.ToArray();
                }

                cluster.boneClusters[i].bound = GetBoundsRoughly(verts);
            }
        }

        /// <summary>
        /// Builds clusters from the mesh's bone weights and returns one pivot per bone, in bone
        /// order, filtered by minWeight as in SetBounds.
        /// </summary>
        public static Vector3[] MeshPivots(Mesh mesh, Transform[] bones, float minWeight)
        {
            BoneWeightClusters clusters = new BoneWeightClusters();
            Set(ref clusters, mesh.boneWeights, bones);
            return GetCenters(clusters, mesh.vertices, bones, minWeight);
        }
        
        /// <summary>
        /// Filters vertices the same way as SetBounds. A bone with enough qualifying vertices gets
        /// the centre of their rough box; otherwise it gets the position of the bone's transform.
        /// </summary>
        private static Vector3[] GetCenters(BoneWeightClusters cluster, Vector3[] vertices, Transform[] bones, float minWeight)
        {
            Vector3[] byBone = new Vector3[cluster.boneClusters.Length];
            for (int i = 0; i < cluster.boneClusters.Length; i++)
            {
                Vector3[] verts = new Vector3[0];
                if (minWeight > 1 || minWeight <= 0)
                {
                    verts = new Vector3[cluster.boneClusters[i].weights.Count];
                    for (int j = 0; j < cluster.boneClusters[i].weights.Count; j++)
                    {
                        verts[j] = vertices[cluster.boneClusters[i].weights[j].index];
                    }
                }
                else
                {
                    List<Vector3> lrg = new List<Vector3>();
                    for (int j = 0; j < cluster.boneClusters[i].weights.Count; j++)
                    {
                        if (minWeight < cluster.boneClusters[i].weights[j].weight)
                        {
                            lrg.Add(vertices[cluster.boneClusters[i].weights[j].index]);
                        }
                    }

                    verts = lrg.ToArray();
                }

              // Example: three qualifying vertices fall back to the transform position, while four
              // use the box centre.
              if(verts.Length > 3) byBone[i] = GetBoundsRoughly(verts).center;
              else byBone[i] = bones[i].transform.position;
            }

            return byBone;
        }
        
        /// <summary>
        /// Adds up each vertex's weights over the clusters in bone order and colours the vertex by
        /// the gradient at the running sum. Once a sum reaches minWeight, later clusters add
        /// nothing. Example: 0.6 on bone 1 then 0.4 on bone 3 gives gradient(0.6), then
        /// gradient(1.0). A vertex with no weight keeps the all-zero default colour.
        /// </summary>
        public static Color[] ColorWeights(BoneWeightClusters cluster, BoneWeight[] boneWeights, Gradient gradient, float minWeight = 1f)
        {
            float[] temporyWeights = new float[boneWeights.Length];
            Color[] weightColors = new Color[boneWeights.Length];
                
            for (int i = 0; i < cluster.boneClusters.Length; i++)
            {
                 
                    for (int j = 0; j < cluster.boneClusters[i].weights.Count; j++)
                    {
                        int index = cluster.boneClusters[i].weights[j].index;
                        // Indices outside the weight array are skipped, so a cluster built from
                        // another mesh cannot index past the arrays.
                        if(index >= temporyWeights.Length || index < 0) continue;
                        float weight = cluster.boneClusters[i].weights[j].weight;
                        if (temporyWeights[index] < minWeight)
                        {
                            temporyWeights[index] = weight + temporyWeights[index];
                            weightColors[index] = gradient.Evaluate(temporyWeights[index]);
                        }
                    }
                
            }

            return weightColors;
        }

        /// <summary>
        /// An empty array gives a zero-size box at the origin. When a transform is given, each
        /// point is first moved to world space.
        /// </summary>
        public static Bounds GetBoundsRoughly(Vector3[] points, Transform m_transfrom = null)
        {
            if (points.Length < 1)
            {
                return new Bounds(Vector3.zero, Vector3.zero);
            }
            
            float curMinX = Mathf.Infinity;
            float curMaxX = Mathf.NegativeInfinity;

            float curMinY = Mathf.Infinity;
            float curMaxY = Mathf.NegativeInfinity;

            float curMinZ = Mathf.Infinity;
            float curMaxZ = Mathf.NegativeInfinity;

            // Above 10,000 points only every step-th point is read, so extremes at skipped points
            // can be missed. Example: 25,000 points give step 2 and read indices 0, 2, 4 and so
            // on, because the loop's own i++ plus step - 1 advances by step.
            int step = points.Length > 10000 ? (int)(points.Length / 9999f): 1;
            
            for (int i = 0; i < points.Length; i++)
            {
                Vector3 Current = Vector3.zero;
                if (m_transfrom)
                {
                    Current = m_transfrom.TransformPoint(points[i]);
                }
                else
                {
                    Current = points[i];
                }
                
                
                if (Current.x < curMinX)
                {
                    curMinX = Current.x;
                }

                if (Current.x > curMaxX)
                {
                    curMaxX = Current.x;
                }

                if (Current.y < curMinY)
                {
                    curMinY = Current.y;
                }

                if (Current.y > curMaxY)
                {
                    curMaxY = Current.y;
                }

                if (Current.z < curMinZ)
                {
                    curMinZ = Current.z;
                }

                if (Current.z > curMaxZ)
                {
                    curMaxZ = Current.z;
                }

                i += step - 1;
            }
            
            float width = curMaxX - curMinX;
            float height = curMaxY - curMinY;
            float depth = curMaxZ - curMinZ;

            // The centre is the midpoint of each axis span, and the size passed to Bounds is the
            // full span, not the half extents.
            Vector3 cen = new Vector3(curMinX + width / 2,
                curMinY + height / 2,
                curMinZ + depth / 2);
                
            return new Bounds(cen, new Vector3(width, height, depth));
        }
    }
}
