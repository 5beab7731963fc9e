/*
 * Defines the abstract base for brush paint features stored as assets: shared tuning in
 * CoreFeature, per-vertex input in VertexData, a canvas reference and mirror flags. Subclasses
 * implement five hooks, and Brush calls Initialize, Update, Load and Apply on its own copies of
 * each feature.
 */
using UnityEngine;

namespace DRARILOR.Skinn.Painting
{
    public abstract class FeatureBase : ScriptableObject
    {
        [System.Serializable]
        public class CoreFeature
        {
            public bool show = true;
            public bool use = true;
            public float intensity;
            public float value;
            public float altValue;
            /// <summary>
            /// Shown as 0 to 1 in the inspector. It is compared with VertexData.range, and past it
            /// Average replaces power with range divided by the vertex's range.
            /// </summary>
            [Range(0, 1)]
            public float range;

            [Header("Absolute Constrait")]
            public float absoluteConstraintMin;
            public float absoluteConstraintMax;

            [Header("Paint Behaviour")]
            public PaintBehaviour inputBehaviour;

            public CoreFeature()
            {
                show = true;
                use = true;
                intensity = 1f;
                value = 1f;
                altValue = 0f;
                range = 1f;

                absoluteConstraintMin = Mathf.NegativeInfinity;
                absoluteConstraintMax = Mathf.Infinity;

                inputBehaviour = PaintBehaviour.Drag;
            }
        }

        /// <summary>
        /// Per-vertex input passed to Load. Power and mask default to 1, so an untouched instance
        /// leaves a feature's weight unscaled.
        /// </summary>
        public class VertexData
        {
            public int index;
            public float range;
            public float power = 1f;
            public float mask = 1f;
        }

        [Header("Core Options")]
        public CoreFeature coreFeatures;
        public string tooltip = string.Empty;

        /// <summary>
        /// Set by subclasses in Initialize; Average returns early from its hooks while it is null.
        /// </summary>
        private DeltaCanvas m_deltaCanvas;
        public DeltaCanvas Canvas
        {
            get { return m_deltaCanvas; }
            set { m_deltaCanvas = value; }
        }

        private bool show = true;
        public bool Show
        {
            get { return show; }
            set { show = value; }
        }

        /// <summary>
        /// Brush sets this on each copy so that LoadBrushes can send vertex data only to the copies
        /// on the matching side.
        /// </summary>
        private bool mirroredX = false;
        public bool MirroredX { get { return mirroredX; } set { mirroredX = value; } }

        private bool mirroredY = false;
        public bool MirroredY { get { return mirroredY; } set { mirroredY = value; } }

        private bool mirroredZ = false;
        public bool MirroredZ { get { return mirroredZ; } set { mirroredZ = value; } }

        public abstract void Initialize(DeltaCanvas deltaCanvas);
        public abstract void Update();
        public abstract void Load(VertexData vertexData);
        public abstract void Apply();
        public abstract void SceneGUI();

    }
}
