using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// Ring menu built from a content list: cells are reused from the menu's old ones, then taken
    /// from the pool or copied from the original cell, placed evenly round the centre as
    /// LogisticsNeatRing_Preset places its cells, turned so the focused cell is on top, and given one seat per content.
    /// </summary>
    public class LogisticsNeatRing_Spawn : ILogisticsNeatRing
    {
        public LogisticsNeatRing_Spawn(RingMenu menu) : base(menu)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            ResetScrollFactor(m_Menu.scrollDuration);
            m_Layout.Initialize();
        }

        /// <summary>
        /// A null list returns null and leaves the seats as they were. Old cells left over for a
        /// shorter list are recycled.
        /// </summary>
        protected override ICell[] CreateAllCell<T>(List<T> contents)
        {
            if (contents == null)
            {
                return null;
            }

            Queue<ICell> reserve = new Queue<ICell>(m_Menu.allCells);
            Transform parent = m_Menu.GetParentOfCells();
            ICell[] cells = new ICell[contents.Count];
            m_AllSeats = new Seat_Ring[contents.Count];
            m_Layout.ResetQuickValue();

            // Centre = half the canvas reference resolution (y down from the top-left) plus the
            // menu offset; the first seat sits a radius away and the others follow clockwise.
            Vector2 resolution = m_Menu.GetComponentInParent<CanvasScaler>().referenceResolution;
            m_Center = m_Menu.centerOffset + new Vector2(resolution.x, -resolution.y) * 0.5f;
            if (m_CenterRectTransform == null)
            {
                m_CenterRectTransform = new GameObject("Center").AddComponent<RectTransform>();
                m_CenterRectTransform.SetParent(parent);
                m_CenterRectTransform.anchorMin = new Vector2(0, 1);
                m_CenterRectTransform.anchorMax = new Vector2(0, 1);
            }
            m_CenterRectTransform.anchoredPosition = m_Center;
            m_FirstPosition = m_Layout.GetFirstPosition(m_Center, m_Menu.radius);
            m_EachAngle = 360f / Mathematic.Max(contents.Count, 1);
            // The ring is turned so that the focused cell, clamped to the new count, sits on top as after Awake.
            m_Choosed = Mathematic.Clamp(m_Choosed, 0, Mathematic.Max(contents.Count - 1, 0));
            m_CurrAngle = m_TargetAngle = m_EachAngle * m_Choosed;

            for (int i = 0; i < cells.Length; i++)
            {
                cells[i] = reserve.Count > 0 ? reserve.Dequeue() : GetCellInstance(i + 1);
                cells[i].name = "Cell_" + i;
                cells[i].transform.SetParent(parent, false);
                cells[i].transform.localScale = Vector3.one;
                cells[i].Instantiate();
                cells[i].Initialize();

                RectTransform cellRect = cells[i].GetComponent<RectTransform>();
                cellRect.anchorMin = new Vector2(0, 1);
                cellRect.anchorMax = new Vector2(0, 1);
                cellRect.pivot = new Vector2(0.5f, 0.5f);
                cellRect.localRotation = Quaternion.identity;

                float angle = -m_EachAngle * i + m_CurrAngle + m_Menu.rotation.z;
                Vector3 position = Mathematic.AroundPointWithZRotation(m_FirstPosition, m_Center, angle);
                position = m_Layout.RotateHandler(position, m_Center, m_Menu.rotation);

                m_AllSeats[i] = new Seat_Ring();
                m_AllSeats[i].SetPosition(position);
                if (m_Menu.irradiation)
                {
                    m_AllSeats[i].SetRotation(Quaternion.Euler(0, 0, angle));
                }
                m_AllSeats[i].PutCell(cells[i]);
                m_AllSeats[i].SetIndex(i);
                m_AllSeats[i].AddListener(OnClickCell);
                m_AllSeats[i].SetCellContent(contents[i]);
                cells[i].gameObject.SetActive(true);
            }

            while (reserve.Count > 0)
            {
                RecycleCellInstance(reserve.Dequeue());
            }

            RecalculateFocusDistance(m_Choosed);
            if (m_Menu.operating)
            {
                SetFocus();
            }

            return cells;
        }

        public override Transform FindParentOfCells(GetCellInstanceParentDelegate getCellInstanceParentMethod)
        {
            if (m_Menu.GetParentOfCells() != null)
            {
                return m_Menu.GetParentOfCells();
            }

            if (m_Menu.cellOriginal != null && m_Menu.cellOriginal.transform.parent != null)
            {
                // The original cell is hidden so the template does not show among the spawned
                // cells; a template with no parent (a prefab) leaves the cells under the menu.
                m_Menu.cellOriginal.SetAcvive(false);
                return m_Menu.cellOriginal.transform.parent;
            }

            return m_Menu.transform;
        }
    }
}
