using UnityEngine;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// A menu that turns round a centre, driven by DragRing.
    /// </summary>
    public interface IRing
    {
        void Drag(bool isClockwise);
        RectTransform GetCenterRectTransform();
    }
}
