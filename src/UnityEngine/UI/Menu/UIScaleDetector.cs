using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// Reads the scale of the CanvasScaler on the same object once, in Awake; later changes to the
    /// scaler or to the screen size are not picked up.
    /// </summary>
    public class UIScaleDetector : IUnique
    {
        public float scaling { get; private set; }

        void Awake()
        {
            CanvasScaler cs = GetComponent<CanvasScaler>();

            switch (cs.uiScaleMode)
            {
                case CanvasScaler.ScaleMode.ConstantPixelSize:
                    scaling = cs.scaleFactor;
                    break;
                case CanvasScaler.ScaleMode.ScaleWithScreenSize:
                    // Blends the width ratio and the height ratio by matchWidthOrHeight: 0 uses
                    // width only, 1 uses height only. With reference 1920x1080 on a 960x540 screen
                    // both ratios are 0.5, so scaling is 0.5, the scale the scaler applies.
                    scaling = Mathematic.Lerp(UnityEngine.Screen.width / cs.referenceResolution.x, UnityEngine.Screen.height / cs.referenceResolution.y, cs.matchWidthOrHeight);

                    break;
                default:
                    // Modes other than the two handled above report a scaling of 1.
                    scaling = 1;
                    break;
            }
        }

        /// <summary>
        /// Returns null for a null scaler and reuses an existing detector, so calling this twice
        /// never adds a second component.
        /// </summary>
        public static UIScaleDetector AddUIScaler(CanvasScaler cs)
        {
            if (cs == null) return null;

            UIScaleDetector cur = cs.GetComponent<UIScaleDetector>();
            if (cur != null) return cur;

            return cs.gameObject.AddComponent<UIScaleDetector>();
        }
    }
}
