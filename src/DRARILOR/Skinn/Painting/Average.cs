/*
 * Implements a paint feature that pulls the vertices under the brush toward their mean delta on
 * the canvas's current layer. Update decides whether the gathered set starts over and takes the
 * layer's delta array. Load records each qualifying vertex with a blend weight and adds its delta
 * to a running sum. Apply moves each recorded vertex toward sum divided by count and stores the
 * array back into the canvas through a cloned layer.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRARILOR.Skinn.Painting
{
    [System.Serializable]
    [CreateAssetMenu(fileName = "Average", menuName = "Skinn/Painting/Feature Average", order = 1)]
    public class Average : FeatureBase
    {
        private Vector3[] deltas = new Vector3[0];
        /// <summary>
        /// Maps vertex index to blend weight toward the mean. Dictionary.Add throws on a repeated
        /// key, so each vertex can be loaded only once between clears.
        /// </summary>
        private Dictionary<int, float> deltaIndex = new Dictionary<int, float>();
        /// <summary>
        /// Running sum of the recorded vertices' deltas; Apply divides it by the entry count to get
        /// the mean.
        /// </summary>
        private Vector3 deltaSmoothedValue = Vector3.zero;


        public override void Initialize(DeltaCanvas deltaCanvas)
        {
            Canvas = deltaCanvas;
        }

        public override void Update()
        {
            if (Canvas == null) return;
            // In Drag mode the gathered vertices are reset every update. In Click mode they are
            // reset on each first click and build up across the updates of that stroke.
            if (coreFeatures.inputBehaviour == PaintBehaviour.Drag || Canvas.input.FirstClick)
            {
                deltaIndex.Clear();
                deltaSmoothedValue = Vector3.zero;
            }
            // The reference is taken again on every update, so Load and Apply work on whichever
            // layer is current at that time.
            deltas = Canvas.Layers[Canvas.CurrentLayer].deltas;
        }

        public override void Load(VertexData vertexData)
        {
            // Returns early for indices past the layer's delta array and before Initialize has set
            // the canvas.
            if (deltas.Length <= vertexData.index || Canvas == null) return;
            if (!coreFeatures.use) return;

            // Past the feature's range, power is replaced, not scaled, by the ratio of ranges.
            // Example: feature range 0.5 and vertex range 0.8 give power 0.625. VertexData is a
            // class, so the caller's object sees the change.
            if (vertexData.range > coreFeatures.range)
            {
                vertexData.power = (coreFeatures.range / vertexData.range) * 1;
            }

            switch (coreFeatures.inputBehaviour)
            {
                case PaintBehaviour.Drag:
                    float val = deltas[vertexData.index].magnitude;
                    // Only deltas whose length lies strictly between the two constraints count;
                    // the default limits of minus and plus infinity let every vertex through.
                    if (val > coreFeatures.absoluteConstraintMin & val < coreFeatures.absoluteConstraintMax)
                    {
                        // Shift swaps value for altValue. With all defaults the weight is 1 and
                        // the vertex snaps fully to the mean. With Shift and altValue 0 the weight
                        // is 0, so the vertex is not moved but its delta still counts toward the
                        // mean.
                        deltaIndex.Add(vertexData.index, (Canvas.input.Shift ? coreFeatures.altValue : coreFeatures.value) * vertexData.mask * vertexData.power * coreFeatures.intensity );
                        deltaSmoothedValue += deltas[vertexData.index];
                    }

                    break;
                case PaintBehaviour.Click:
                    // In Click mode vertices are gathered only during the first click of a stroke.
                    if (Canvas.input.FirstClick)
                    {
                        float mag = deltas[vertexData.index].magnitude;
                        if (mag > coreFeatures.absoluteConstraintMin & mag < coreFeatures.absoluteConstraintMax)
                        {
                            deltaIndex.Add(vertexData.index, (Canvas.input.Shift ? coreFeatures.altValue : coreFeatures.value) * vertexData.mask * vertexData.power * coreFeatures.intensity );
                            deltaSmoothedValue += deltas[vertexData.index];
                        }
                    }
                    break;

            }
        }

        public override void Apply()
        {
            if (Canvas == null) return;
            Dictionary<int, float> valIndex = deltaIndex;
            Vector3 delta = deltaSmoothedValue;

            foreach (var item in valIndex)
            {
                // Mean of the gathered deltas. Example: deltas (0,2,0) and (0,0,0) give (0,1,0),
                // and weight 0.5 moves the first to (0,1.5,0). With no entries the loop never
                // runs, so there is no division by zero.
                Vector3 EditVert = new Vector3(delta.x / valIndex.Count, delta.y / valIndex.Count, delta.z / valIndex.Count);
                deltas[item.Key] = Vector3.Lerp(deltas[item.Key], EditVert, item.Value);
            }

            // The current layer is replaced by the CloneDeltaModifier result carrying the edited
            // array, stored back at the same index.
            int currentlayer = Canvas.CurrentLayer;
            var layer = DeltaCanvas.CloneDeltaModifier(Canvas.Layers[currentlayer]);
            layer.deltas = deltas;
            Canvas.Layers[currentlayer] = layer;
        }

        /// <summary>
        /// This feature draws nothing in the scene view.
        /// </summary>
        public override void SceneGUI()
        {
        }
    }
}
