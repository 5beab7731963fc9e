/*
 * Arranges the cells already under a ring menu into seats on a circle, one seat per cell, spaced
 * 360 / count degrees apart. Initialize collects the cells into seats, then computes focus
 * distances, focuses when the menu is operating, and initializes the layout. ReorganizeForEditor
 * repeats the same ring placement directly on the RectTransforms of the menu's child cells,
 * without seats.
 */
using UnityEngine.Events;
using UnityEngine;

namespace UnityEngine.UI.Menu
{
    public class LogisticsNeatRing_Preset : ILogisticsNeatRing
    {
        public LogisticsNeatRing_Preset(RingMenu menu) : base(menu)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            ResetScrollFactor(m_Menu.scrollDuration);

            // Seats must exist before focus distances and focus are set.
            Collect(m_Menu.allCells, OnClickCell);
            RecalculateFocusDistance(m_Choosed);

            if(m_Menu.operating == true && m_Menu != null)
            {
                SetFocus();
            }

            m_Layout.Initialize();
        }

        /// <summary>
        /// A null or empty cell array leaves the seats as they were.
        /// </summary>
        void Collect(ICell[] cells, UnityAction<int, EasyKeyCode, IClick.EClickMode, int> onClickSeat)
        {
            if (cells == null ||  cells.Length == 0)
            {
                return;
            }

            m_AllSeats = new Seat_Ring[cells.Length];
            m_Layout.ResetQuickValue();

            // 知道宽高之后得出中心点（相对于左上角）
            Vector2 resolution = m_Menu.GetComponentInParent<CanvasScaler>().referenceResolution;
            // Half the canvas reference resolution, with y negated for the top-left anchor, plus
            // the offset; 1920×1080 with no offset gives (960, -540).
            m_Center = m_Menu.centerOffset + new Vector2(resolution.x, -resolution.y) * 0.5f;

            // A Center object is created at that point under the first cell's parent, anchored
            // top-left like the cells.
            GameObject go = new GameObject("Center");
            m_CenterRectTransform = go.AddComponent<RectTransform>();
            m_CenterRectTransform.SetParent(cells[0].transform.parent);
            m_CenterRectTransform.anchorMin = new Vector2(0, 1);
            m_CenterRectTransform.anchorMax = new Vector2(0, 1);
            m_CenterRectTransform.anchoredPosition = m_Center;

            //根据半径获取最后一个cell位置
            m_FirstPosition = m_Layout.GetFirstPosition(m_Center, m_Menu.radius);

            // Seat i is turned by -m_EachAngle * i plus the menu's z rotation around the centre;
            // with 4 cells each step is 90°, so seat 2 sits at -180 + rotation.z.
            m_EachAngle = 360f / cells.Length;
            for (int i = 0; i < m_AllSeats.Length; i++)
            {
                cells[i].Instantiate();
                cells[i].Initialize();

                RectTransform cellRect = cells[i].GetComponent<RectTransform>();
                cellRect.anchorMin = new Vector2(0, 1);
                cellRect.anchorMax = new Vector2(0, 1);
                cellRect.pivot = new Vector2(0.5f, 0.5f);
                cellRect.localRotation = Quaternion.identity;

                m_AllSeats[i] = new Seat_Ring();
                // 设置座位的位置
                Vector3 position = Mathematic.AroundPointWithZRotation(new Vector3(m_FirstPosition.x, m_FirstPosition.y, 0), new Vector3(m_Center.x, m_Center.y, 0), -m_EachAngle * i + m_Menu.rotation.z);               // 根据圆心换算出该座位坐标(注：此计算，首个旋转座位为最左边那个,顺时针旋转)

                // The layout's RotateHandler then applies the full menu rotation to the point.
                position = m_Layout.RotateHandler(position, new Vector3(m_Center.x, m_Center.y, 0), m_Menu.rotation);                   

                m_AllSeats[i].SetPosition(new Vector2(position.x, position.y));

                // With irradiation the seat is rotated by the same angle as its position;
                // otherwise only the identity rotation set on the cell applies.
                if (m_Menu.irradiation == true)
                {
                    m_AllSeats[i].SetRotation(Quaternion.Euler(new Vector3(0, 0, -m_EachAngle * i + m_Menu.rotation.z)));
                }
                
                m_AllSeats[i].PutCell(cells[i]);
                m_AllSeats[i].SetIndex(i);

                m_AllSeats[i].AddListener(onClickSeat);
            }
        }

        /// <summary>
        /// The menu's explicit parent comes first, then the delegate when it returns true, then the
        /// menu's own transform.
        /// </summary>
        public override Transform FindParentOfCells(GetCellInstanceParentDelegate getCellInstanceParentMethod)
        {
            Transform parent = null;

            parent = m_Menu.GetParentOfCells();

            if (parent != null)
            {
                return parent;
            }

            if (getCellInstanceParentMethod != null)
            {
                if (getCellInstanceParentMethod(ref parent))
                {
                    return parent;
                }
            }

            return m_Menu.transform;
        }

        /// <summary>
        /// Editor pass: the child cells are handed to setCellsMethod first, then a fresh layout
        /// from GetNeatRing positions them; if no layout is returned, nothing is placed.
        /// </summary>
        public override void ReorganizeForEditor(RingMenu menu, SetCellsDelegate setCellsMethod)
        {
            ICell[] allCells = menu.GetComponentsInChildren<ICell>();

            if(setCellsMethod != null)
            {
                 setCellsMethod(allCells);
            }

            // Loop button in the circle.
            ILayoutNeatRing layout = ILayoutNeatRing.GetNeatRing(menu, this);
            
            if(layout == null)
            {
                return;
            }

            layout.Instantiate();

            // 知道宽高之后得出中心点（相对于左上角）
            Vector2 resolution = m_Menu.GetComponentInParent<CanvasScaler>().referenceResolution;
            m_Center = m_Menu.centerOffset + new Vector2(resolution.x, -resolution.y) * 0.5f;

            //根据半径获取最后一个cell位置
            m_FirstPosition = layout.GetFirstPosition(m_Center, menu.radius);

            m_EachAngle = 360f / allCells.Length;
            for (int i = 0; i < allCells.Length; i++)
            {
                RectTransform cellRect = allCells[i].GetComponent<RectTransform>();
                cellRect.anchorMin = new Vector2(0, 1);
                cellRect.anchorMax = new Vector2(0, 1);
                cellRect.pivot = new Vector2(0.5f, 0.5f);

                // 设置座位的位置
                Vector3 position = Mathematic.AroundPointWithZRotation(new Vector3(m_FirstPosition.x, m_FirstPosition.y, 0), new Vector3(m_Center.x, m_Center.y, 0), -m_EachAngle * i + menu.rotation.z);               // 根据圆心换算出该座位坐标(注：此计算，首个旋转座位为最左边那个,顺时针旋转)

                position = layout.RotateHandler(position, new Vector3(m_Center.x, m_Center.y, 0), menu.rotation);                   // 根据自轴换算出该座位坐标(注：此计算，首个旋转座位为最左边那个,顺时针旋转)


                cellRect.anchoredPosition = new Vector2(position.x, position.y);

                if (menu.irradiation == true)
                {
                    cellRect.localRotation = Quaternion.Euler(new Vector3(0, 0, -m_EachAngle * i + menu.rotation.z));
                }
                else
                {
                    // Without irradiation the rotation is reset so any earlier rotation does not
                    // remain.
                    cellRect.localRotation = Quaternion.identity;
                }
            }
        }
    }
}
