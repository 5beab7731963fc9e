// Stand-in for the Unity engine: RectTransform placement against one edge of its parent, used by UI layouts.
namespace UnityEngine
{
    public partial class RectTransform
    {
        // Anchors the rect to that edge of its parent, inset from it by `inset`, `size` long along that axis.
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            bool vertical = edge == Edge.Top || edge == Edge.Bottom;
            bool far = edge == Edge.Top || edge == Edge.Right;
            float anchor = far ? 1f : 0f;
            float pos = far ? -inset - size * (1f - (vertical ? pivot.y : pivot.x)) : inset + size * (vertical ? pivot.y : pivot.x);
            Vector2 p = anchoredPosition;
            if (vertical)
            {
                anchorMin = new Vector2(anchorMin.x, anchor); anchorMax = new Vector2(anchorMax.x, anchor);
                sizeDelta = new Vector2(sizeDelta.x, size); anchoredPosition = new Vector2(p.x, pos);
            }
            else
            {
                anchorMin = new Vector2(anchor, anchorMin.y); anchorMax = new Vector2(anchor, anchorMax.y);
                sizeDelta = new Vector2(size, sizeDelta.y); anchoredPosition = new Vector2(pos, p.y);
            }
        }
    }
}
