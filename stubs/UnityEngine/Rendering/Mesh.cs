// Stand-in for the Unity engine: Mesh (vertices, bone weights, bind poses, blend shapes) and BoneWeight.
// Arrays go in and out as copies, as in Unity; a per-vertex array of the wrong length is refused with an error.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial struct BoneWeight
    {
        public int boneIndex0, boneIndex1, boneIndex2, boneIndex3;
        public float weight0, weight1, weight2, weight3;
    }

    public sealed partial class Mesh : Object
    {
        sealed class Frame { public float weight; public Vector3[] dv, dn, dt; }
        sealed class Shape { public string name; public List<Frame> frames = new List<Frame>(); }

        Vector3[] m_vertices = new Vector3[0];
        BoneWeight[] m_boneWeights = new BoneWeight[0];
        Matrix4x4[] m_bindposes = new Matrix4x4[0];
        List<Shape> m_shapes = new List<Shape>();
        internal Component m_owner;

        public int vertexCount => m_vertices.Length;
        public Vector3[] vertices { get => (Vector3[])m_vertices.Clone(); set => m_vertices = (Vector3[])(value ?? new Vector3[0]).Clone(); }
        public Matrix4x4[] bindposes { get => (Matrix4x4[])m_bindposes.Clone(); set => m_bindposes = (Matrix4x4[])(value ?? new Matrix4x4[0]).Clone(); }
        public BoneWeight[] boneWeights
        {
            get => (BoneWeight[])m_boneWeights.Clone();
            set
            {
                value = value ?? new BoneWeight[0];
                if (value.Length != 0 && value.Length != vertexCount)
                    Debug.LogError("Mesh.boneWeights is out of bounds. The supplied array needs to be the same size as the Mesh.vertices array.");
                else m_boneWeights = (BoneWeight[])value.Clone();
            }
        }

        public int blendShapeCount => m_shapes.Count;
        public string GetBlendShapeName(int shapeIndex) => m_shapes[shapeIndex].name;
        public int GetBlendShapeFrameCount(int shapeIndex) => m_shapes[shapeIndex].frames.Count;
        public void ClearBlendShapes() => m_shapes.Clear();

        public void GetBlendShapeFrameVertices(int shapeIndex, int frameIndex, Vector3[] deltaVertices, Vector3[] deltaNormals, Vector3[] deltaTangents)
        {
            var f = m_shapes[shapeIndex].frames[frameIndex];
            CopyOut(f.dv, deltaVertices); CopyOut(f.dn, deltaNormals); CopyOut(f.dt, deltaTangents);
        }
        void CopyOut(Vector3[] from, Vector3[] to)
        {
            if (to == null) return;
            if (to.Length != vertexCount) throw new ArgumentException("Bad length of the delta array: it must be the mesh's vertex count.");
            if (from != null) Array.Copy(from, to, vertexCount); else Array.Clear(to);
        }

        public void AddBlendShapeFrame(string shapeName, float frameWeight, Vector3[] deltaVertices, Vector3[] deltaNormals, Vector3[] deltaTangents)
        {
            foreach (var d in new[] { deltaVertices, deltaNormals, deltaTangents })
                if ((d ?? deltaVertices)?.Length != vertexCount)
                    throw new ArgumentException("Mesh.AddBlendShapeFrame: the delta arrays must have the mesh's vertex count.");
            var shape = m_shapes.Find(s => s.name == shapeName);
            if (shape == null) m_shapes.Add(shape = new Shape { name = shapeName });
            else if (frameWeight <= shape.frames[shape.frames.Count - 1].weight)
                throw new ArgumentException("Mesh.AddBlendShapeFrame: frame weights must increase.");
            shape.frames.Add(new Frame { weight = frameWeight, dv = (Vector3[])deltaVertices.Clone(), dn = (Vector3[])deltaNormals?.Clone(), dt = (Vector3[])deltaTangents?.Clone() });
        }

        protected internal override Object CloneObject()
        {
            var c = (Mesh)base.CloneObject();
            c.m_owner = null;
            c.m_shapes = m_shapes.ConvertAll(s => new Shape { name = s.name, frames = new List<Frame>(s.frames) });
            return c;
        }
    }
}
