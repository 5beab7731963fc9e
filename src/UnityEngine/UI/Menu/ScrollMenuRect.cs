/*
 * Extends ScrollRect so that a drag can drive stepwise menu moves through a callback instead of
 * moving the content. With isDragContent off, content position updates are dropped. OnDrag then
 * spends pointer travel on each axis against threshold and calls the callback at most once per
 * axis each frame. After OnEndDrag, LateUpdate keeps stepping, using the last frame's movement as
 * momentum. This goes on until the movement falls within m_ScrollReferenceSize or the callback
 * reports an edge. A pointer press cancels that momentum, and so does a press on a child IClick
 * hooked up by ResetClickData.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// 由于ScrollRect中的OnDrag方法不一定每帧执行，会导致无法触发回弹效果
    /// 现用Time.unscaleDeltaTime来监听跨帧状态
    /// </summary>
    public class ScrollMenuRect : ScrollRect, IPointerDownHandler
    {
        /// <summary>
        /// restart is true for the first step of a drag and false afterwards, including momentum
        /// steps; only LateUpdate checks the returned result.
        /// </summary>
        public delegate EChangeResult OnDragMenuDelegate(EDirection direction, bool restart);

        /// <summary>
        /// StopScorll raises this on pointer down and OnEndDrag lowers it; while it is raised,
        /// LateUpdate takes no momentum steps.
        /// </summary>
        private bool m_IsDragging;
        private bool m_IsHold;
        /// <summary>
        /// Seconds left before the next momentum step on each axis, counted in unscaled time so
        /// steps continue when the time scale is paused.
        /// </summary>
        private float m_Duration_X;
        private float m_Duration_Y;
        /// <summary>
        /// Pointer travel still needed on each axis before the next drag step; StopScorll sets it
        /// to zero, so the first movement of a drag steps at once.
        /// </summary>
        private Vector2 m_CurrThreshold;
        private Vector2 m_PreviousPosition;
        private Vector2 m_Delta;
        private OnDragMenuDelegate m_OnDragMenu;

        private bool m_IsDragContent = true;
        public bool isDragContent
        {
            get { return m_IsDragContent; }
            set { m_IsDragContent = value; }
        }

        private Vector2 m_Threshold = new Vector2(80, 80);
        public Vector2 threshold
        {
            get { return m_Threshold; }
            // Momentum steps use a fifth of the threshold, so a threshold of (100,100) gives
            // (20,20); until this setter runs, the reference stays at (80,80).
            set { m_Threshold = value; m_ScrollReferenceSize = m_Threshold * 0.2f; }
        }
        private Vector2 m_ScrollReferenceSize = new Vector2(80, 80);

        /// <summary>
        /// 添加拖拽监听
        /// </summary>
        public void AddOnDragListener(OnDragMenuDelegate onDrag)
        {
            // Replaces any earlier listener; one must be set before a stepping drag, because it is
            // invoked directly.
            m_OnDragMenu = onDrag;
        }

        protected override void LateUpdate()
        {
            base.LateUpdate();

            // 未使用 Scroll 不需要发送事件交互
            if (!m_IsDragging)
            {

                // With a reference of 16 and m_Delta.x at 50, three steps leave 34, 18 and then 2,
                // each calling Left; the next expiry finds 2 within 16 and sets it to zero.
                if (m_Delta != Vector2.zero)
                {
                    m_Duration_X -= Time.unscaledDeltaTime;
                    if (m_Duration_X <= 0)
                    {
                        if (m_Delta.x > m_ScrollReferenceSize.x)
                        {
                            m_Delta.x -= m_ScrollReferenceSize.x;
                            m_Delta.x = Mathematic.Max(m_Delta.x, 0.0f);
                            var result = m_OnDragMenu.Invoke(EDirection.Left, false);
                            if (result == EChangeResult.Edge || result == EChangeResult.Exceeded)
                            {
                                m_Delta.x = 0f;
                            }
                        }
                        else if (m_Delta.x < -m_ScrollReferenceSize.x)
                        {
                            m_Delta.x += m_ScrollReferenceSize.x;
                            m_Delta.x = Mathematic.Min(m_Delta.x, 0.0f);
                            var result = m_OnDragMenu.Invoke(EDirection.Right, false);
                            if (result == EChangeResult.Edge || result == EChangeResult.Exceeded)
                            {
                                m_Delta.x = 0f;
                            }
                        }
                        else
                        {
                            m_Delta.x = 0;
                        }

                        // The wait shrinks while more steps remain: 34 left over 16 gives 2 and a
                        // 0.05 s wait, and with less than one step left the wait stays at 0.1 s.
                        int divide_x = Mathematic.FloorToInt(Mathematic.Abs(m_Delta.x) / m_ScrollReferenceSize.x);
                        divide_x = Mathematic.Max(divide_x, 1);
                        m_Duration_X = 0.1f / divide_x;
                    }

                    m_Duration_Y -= Time.unscaledDeltaTime;
                    if (m_Duration_Y <= 0)
                    {
                        if (m_Delta.y > m_ScrollReferenceSize.y)
                        {
                            m_Delta.y -= m_ScrollReferenceSize.y;
                            m_Delta.y = Mathematic.Max(m_Delta.y, 0.0f);
                            var result = m_OnDragMenu.Invoke(EDirection.Down, false);
                            if (result == EChangeResult.Edge || result == EChangeResult.Exceeded)
                            {
                                m_Delta.y = 0f;
                            }
                        }
                        else if (m_Delta.y < -m_ScrollReferenceSize.y)
                        {
                            m_Delta.y += m_ScrollReferenceSize.y;
                            m_Delta.y = Mathematic.Min(m_Delta.y, 0.0f);
                            var result = m_OnDragMenu.Invoke(EDirection.Up, false);
                            if (result == EChangeResult.Edge || result == EChangeResult.Exceeded)
                            {
                                m_Delta.y = 0f;
                            }
                        }
                        else
                        {
                            m_Delta.y = 0;
                        }

                        int divide_y = Mathematic.FloorToInt(Mathematic.Abs(m_Delta.y) / m_ScrollReferenceSize.y);
                        divide_y = Mathematic.Max(divide_y, 1);
                        m_Duration_Y = 0.1f / divide_y;
                    }
                }
            }
        }

        public override void OnBeginDrag(PointerEventData eventData)
        {
            base.OnBeginDrag(eventData);
            m_PreviousPosition = eventData.position;
        }

        public override void OnDrag(PointerEventData eventData)
        {
            base.OnDrag(eventData);
            // In content-drag mode only the base scroll runs, and no menu steps or momentum are
            // recorded.
            if (this.isDragContent)
            {
                return;
            }

            // This is the movement in this frame, not the total since the drag began, and
            // LateUpdate later uses it as momentum.
            m_Delta = eventData.position - m_PreviousPosition;
            if (Mathematic.Abs(m_Delta.x) > 0.1)
            {
                // With a threshold of 80 after StopScorll, a first 5-pixel move takes the budget
                // to -5, fires a step with restart true and refills it to 80, so the next step
                // needs more than 80 further pixels.
                m_CurrThreshold.x -= Mathematic.Abs(m_Delta.x);
                if (m_CurrThreshold.x < 0)
                {
                    m_CurrThreshold.x = m_Threshold.x;
                    if (m_Delta.x > 0.0f)
                    {
                        // A positive screen delta, moving right or up, maps to Left or Down.
                        m_OnDragMenu.Invoke(EDirection.Left, !m_IsHold);
                    }
                    else
                    {
                        m_OnDragMenu.Invoke(EDirection.Right, !m_IsHold);
                    }
                    m_IsHold = true;
                }
            }

            if (Mathematic.Abs(m_Delta.y) > 0.1)
            {
                m_CurrThreshold.y -= Mathematic.Abs(m_Delta.y);
                if (m_CurrThreshold.y < 0)
                {
                    m_CurrThreshold.y = m_Threshold.y;
                    if (m_Delta.y > 0.0f)
                    {
                        m_OnDragMenu.Invoke(EDirection.Down, !m_IsHold);
                    }
                    else
                    {
                        m_OnDragMenu.Invoke(EDirection.Up, !m_IsHold);
                    }
                    m_IsHold = true;
                }
            }

            m_PreviousPosition = eventData.position;
        }

        public override void OnEndDrag(PointerEventData eventData)
        {
            base.OnEndDrag(eventData);
            m_IsDragging = false;
            // Lowering m_IsDragging here lets LateUpdate start momentum from the last drag frame.
            m_IsHold = false;
        }

        protected override void SetContentAnchoredPosition(Vector2 position)
        {
            // Skipping the base call keeps the content still while drags only drive menu steps.
            if (!this.isDragContent)
            {
                return;
            }
            base.SetContentAnchoredPosition(position);
        }

        void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
        {
            StopScorll();
        }

        /// <summary>
        /// 监听之前需先Reset數據
        /// </summary>
        public void ResetClickData()
        {
            // Every child, inactive ones included, is detached and then attached again, so calling
            // this after cells change hooks up the new ones.
            List<IClick> list = new List<IClick>(GetComponentsInChildren<IClick>(true));
            for (int i = 0; i < list.Count; i++)
            {
                list[i].RemoveOnClickListener(OnClickCell);
            }

            for (int i = 0; i < list.Count; i++)
            {
                list[i].AddOnClickListener(OnClickCell);
            }
        }

        private void OnClickCell(EasyKeyCode key, IClick.EClickMode mode, int parameter)
        {
            // Only a press cancels momentum; other click modes are ignored.
            if (mode == IClick.EClickMode.PressDown)
            {
                StopScorll();
            }
        }

        private void StopScorll()
        {
            m_Delta = Vector2.zero;
            m_CurrThreshold = Vector2.zero;
            m_Duration_X = 0f;
            m_Duration_Y = 0f;
            m_IsDragging = true;
        }
    }
}
