using UnityEngine;

namespace UnityEngine.UI.Menu
{
    [AddComponentMenu("UI/iMenu/ImageAlpha")]
    /// <summary>
    /// 该类只能处理点击区域，不能开启raycastTarget
    /// </summary>
    public class ImageAlpha : Image
    {
        private static float ALPHA_THRESHOLD = 0.05f;   // Alpha阈值，该值之下的不能被点击
        private RectTransform m_RT;
        private Vector2 m_UVParameter;
        private UIScaleDetector m_Scaler;

        protected override void Awake()
        {
            base.Awake();
            m_RT = this.rectTransform;
            m_Scaler = UIScaleDetector.AddUIScaler(GetComponentInParent<CanvasScaler>());
        }

        protected override void Start()
        {
            base.Start();
            // X为横向宽度，Y为纵向高度
            m_UVParameter = new Vector2(1.0f / m_RT.rect.width * preferredWidth, 1.0f / m_RT.rect.height * preferredHeight);
        }

        /// <summary>
        /// 基于GraphicRaycast过滤图片透明度像素
        /// </summary>
        /// <param name="screenPoint">屏幕坐标</param>
        /// <param name="eventCamera">事件摄像机，如果使用Overlay模式画布，则为null</param>
        /// <returns></returns>
        public override bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
        {
            // 以任意Z旋转缩放UI的情况下，会导致以左下角顶点为基准的本地坐标系，与基于中心点的屏幕坐标系不一致
            // 因此首先需要获得目标与自身的本地坐标系偏移值
            // 再将鼠标屏幕坐标从基于中心点的坐标系转换成以左下角为顶点的本地坐标系
            // Screen pixels are divided by the canvas scale to give canvas units, as the rect has.
            Vector3 curr_Point = RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, m_RT.position) / m_Scaler.scaling;
            // Moves from the pivot's screen position to the lower left corner, which is the origin
            // of texture pixel coordinates.
            Vector2 curr_LBPoint = curr_Point - new Vector3(m_RT.rect.width * m_RT.pivot.x, m_RT.rect.height * m_RT.pivot.y);
            curr_LBPoint = Mathematic.AroundPointWithZRotation(curr_LBPoint, curr_Point, m_RT.rotation.eulerAngles.z);
            // The mouse position is read instead of screenPoint and scaled the same way as the
            // rect position so both share one space.
            Vector3 mpScreenPoint = Input.mousePosition / m_Scaler.scaling;
            Vector2 curr_Local = new Vector2((mpScreenPoint.x - curr_LBPoint.x) * m_UVParameter.x, (mpScreenPoint.y - curr_LBPoint.y) * m_UVParameter.y);
            // 将唯一鼠标坐标系顺时针转过与目标坐标系的偏移
            curr_Local = Mathematic.AroundPointWithZRotation(curr_Local, Vector2.zero, -m_RT.rotation.eulerAngles.z);
            // The pixel is read from the sprite's own rect on its texture (an atlas or a sheet), so
            // the texture must be readable.
            float alpha = sprite.texture.GetPixel((int)(curr_Local.x + sprite.textureRect.x), (int)(curr_Local.y + sprite.textureRect.y)).a;
            return alpha >= ALPHA_THRESHOLD;
        }
    }
}
