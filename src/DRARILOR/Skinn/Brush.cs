/*
 * Defines a brush preset asset that holds a list of paint feature assets and runs working copies
 * of them through a paint cycle. Initialize copies each non-null feature, plus an X-mirrored copy
 * when the canvas mirrors, into a private list. Every other instance method works on that list in
 * the order the features need: Update, then LoadBrushes for each vertex, then ApplyBrushes.
 * ClearBrushes destroys the copies. GetBrushesPresets gathers every Brush asset found under the
 * BrushPresets resources folder.
 */
using System.Collections.Generic;
using UnityEngine;
using DRARILOR.Skinn.Painting;

namespace DRARILOR.Skinn
{
    [System.Serializable]
    [CreateAssetMenu(fileName = "MorphBrush", menuName = "Skinn/Painting/Brush Preset ", order = 1)]
    public class Brush : ScriptableObject
    {
        [Header("Display")]
        public Color color = Color.blue;
        public Texture uImage;

        [Header("GUI Content")]
        public string uCreator = string.Empty;
        public string uToolTip = string.Empty;

        public List<FeatureBase> features = new List<FeatureBase>();

        /// <summary>
        /// Working copies made by Initialize; the serialized features list itself is never updated,
        /// loaded or applied.
        /// </summary>
        private List<FeatureBase> instantedFeatures = new List<FeatureBase>();

        public void Initialize(DeltaCanvas deltaCanvas)
        {
            for (int i = 0; i < features.Count; i++)
            {
                if (features[i] == null) continue;
                // Instantiate gives this brush its own copy, so the canvas reference and
                // per-stroke state set later live on the copy and not on the shared feature asset.
                FeatureBase f = Instantiate(features[i]);
                f.Initialize(deltaCanvas);
                f.MirroredX = false;
                instantedFeatures.Add(f);

                // With mirroring on, each feature gets a second copy flagged MirroredX, so two
                // features become four working copies.
                if (deltaCanvas.mirror)
                {
                    FeatureBase rev = Instantiate(features[i]);
                    rev.Initialize(deltaCanvas);
                    rev.MirroredX = true;
                    instantedFeatures.Add(rev);
                }
            }
        }

        public void Update()
        {
            for (int i = 0; i < instantedFeatures.Count; i++)
            {
                if (instantedFeatures[i] == null) continue;
                instantedFeatures[i].Update();
            }
        }

        /// <summary>
        /// xAxis picks which half of the copies receives this vertex: false feeds only the
        /// unmirrored copies, true only the mirrored ones, so mirrored vertex data can be routed
        /// separately.
        /// </summary>
        public void LoadBrushes(FeatureBase.VertexData vertexData, bool xAxis)
        {
            for (int i = 0; i < instantedFeatures.Count; i++)
            {
                if (instantedFeatures[i] == null) continue;
                if (instantedFeatures[i].MirroredX != xAxis) continue;
                instantedFeatures[i].Load(vertexData);
            }
        }
        /// <summary>
        /// Apply runs on every copy, mirrored or not, so both halves write their results into the
        /// canvas layer.
        /// </summary>
        public void ApplyBrushes()
        {
            for (int i = 0; i < instantedFeatures.Count; i++)
            {
                if (instantedFeatures[i] == null) continue;
                instantedFeatures[i].Apply();
            }
        }

        /// <summary>
        /// In the editor DestroyImmediate is used because Destroy waits for the player loop.
        /// Destroyed entries stay in the list, and Unity's overloaded null check makes the loops
        /// here skip them.
        /// </summary>
        public void ClearBrushes()
        {
            for (int i = 0; i < instantedFeatures.Count; i++)
            {
                if (instantedFeatures[i] == null) continue;
                if (Application.isEditor)
                {
                    DestroyImmediate(instantedFeatures[i]);
                }
                else
                {
                    Destroy(instantedFeatures[i]);
                }
            }
        }



        /// <summary>
        /// Replaces the referenced array with a new one. Assets with a null or empty name are left
        /// out, and the rest keep the order in which Resources.LoadAll returned them.
        /// </summary>
        public static void GetBrushesPresets(ref Brush[] morphBrushPresets)
        {
            Object[] presets = Resources.LoadAll("BrushPresets", typeof(Brush));

            List<Brush> found = new List<Brush>();

            for (int i = 0; i < presets.Length; i++)
            {
                if (presets[i].name == null) continue;
                if (presets[i].name == string.Empty) continue;
                Brush brush = presets[i] as Brush;
                found.Add(brush);
            }

            morphBrushPresets = found.ToArray();

        }

    }
}
