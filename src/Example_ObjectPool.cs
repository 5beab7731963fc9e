/*
 * Shares one pool of cells, copied from cellPrototype, among three menus and shows them in turn:
 * clicking A shows B, B shows C, and C shows A. Awake builds the pool before Start gives the menus
 * its get and recycle callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Menu;

public class Example_ObjectPool : MonoBehaviour
{
    public IMenu menu_A;
    public IMenu menu_B;
    public IMenu menu_C;
    public Example_CustomCell cellPrototype;
    private static readonly string CELL_NAME = "MyCell";
    private ObjectPool m_ObjectPool;

    void Awake()
    {
        m_ObjectPool = new ObjectPool();
        // Ten inactive copies are made up front, and a maximum of 0 lets the pool keep creating
        // more when those run out.
        m_ObjectPool.NewObjectPool(CELL_NAME, cellPrototype.gameObject, 10, 0);
    }

    void Start()
    {
        menu_A.SetObjectPoolMethod(GetCellInstance, RecycleCellInstance);
        menu_B.SetObjectPoolMethod(GetCellInstance, RecycleCellInstance);
        menu_C.SetObjectPoolMethod(GetCellInstance, RecycleCellInstance);
        // Uses the C handler to hide and clear C and show A, so the scene starts on menu A.
        OnClickMenu_C(0, EasyKeyCode.A, 0);
    }

    public void OnClickMenu_A(int index, EasyKeyCode key, int sub)
    {
        menu_A.gameObject.SetActive(false);
        menu_A.ClearCells();
        menu_B.gameObject.SetActive(true);
    }

    public void OnClickMenu_B(int index, EasyKeyCode key, int sub)
    {
        menu_B.gameObject.SetActive(false);
        menu_B.ClearCells();
        menu_C.gameObject.SetActive(true);
    }

    public void OnClickMenu_C(int index, EasyKeyCode key, int sub)
    {
        menu_C.gameObject.SetActive(false);
        menu_C.ClearCells();
        menu_A.gameObject.SetActive(true);
    }

    private Example_CustomCell GetCellInstance(object sender, int count)
    {
        // Passing false leaves the cell inactive, so the caller decides when to show it.
        GameObject go = m_ObjectPool.GetObject(CELL_NAME, false);
        if (go != null)
        {
            return go.GetComponent<Example_CustomCell>();
        }
        return null;
    }

    private void RecycleCellInstance(object sender, ICell cell)
    {
        if (cell == null)
        {
            return;
        }

        cell.gameObject.SetActive(false);
        // The cell is returned under CELL_NAME, not its object name, so it goes back to the same
        // pool even if it was renamed.
        m_ObjectPool.PutObject(cell.gameObject, CELL_NAME);
    }
}
