/*
 * Holds an axis's previous and current pressed flags. IsPressDown and IsPressUp report only
 * transitions, meaning cases where the two flags differ.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Menu
{
    public class AxisState
    {
        public string axisName;
        public float normal;
        public float value;

        public bool prevState;
        public bool currState;

        public bool isReverse;

        public bool IsPress() { return currState; }
        public bool IsPressDown() { return currState && (currState != prevState); }
        public bool IsPressUp() { return !currState && (currState != prevState); }
    }
}
