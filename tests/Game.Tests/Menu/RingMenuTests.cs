using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Menu;
using Xunit;

public class RingMenuTests : MenuTest
{
    // The ring's centre is half the canvas reference resolution (800x600) from the top-left: (400, -300).
    static readonly Vector2 Top = new Vector2(400, -100);

    static void Near(Vector2 expected, ICell cell)
    {
        var p = cell.GetComponent<RectTransform>().anchoredPosition;
        Assert.True((p - expected).magnitude < 0.01f, $"{p} is not {expected}");
    }

    static void Drag(DragRing drag, params Vector2[] path)
    {
        ((IBeginDragHandler)drag).OnBeginDrag(new PointerEventData { position = path[0] });
        for (int i = 1; i < path.Length; i++)
            ((IDragHandler)drag).OnDrag(new PointerEventData { position = path[i], delta = path[i] - path[i - 1] });
    }

    // J12: a spawned ring puts its cells round the centre; a drag past the threshold turns it one step, and the
    // ring eases round until the focused cell is on top, also after a rebuild.
    [Fact]
    public void SpawnedRingTurnsByDrag()
    {
        var menu = Menu<RingMenu>("Ring");
        menu.menuMode = IMenuNeat.EMenuMode.Spawn;
        UsePool(menu);
        menu.gameObject.AddComponent<Image>();
        var drag = Host.AddComponent<DragRing>(menu.gameObject);
        drag.target = menu;
        menu.gameObject.SetActive(true);
        menu.CreateCells(Contents(4));
        var cells = menu.allCells;
        Near(Top, cells[0]);
        Near(new Vector2(600, -300), cells[1]);
        Assert.Equal("Cell 2", TextOf(cells[2]));
        Host.Frame();

        // A quarter turn anticlockwise round the centre.
        Drag(drag, new Vector2(500, -300), new Vector2(400, -200));
        Assert.Equal(new[] { "Ring Right 1 Normal" }, Events);
        Host.Frames(200);
        Near(Top, cells[1]);
        Near(new Vector2(200, -300), cells[0]);

        // Rebuilt with three cells, the ring keeps the focused cell on top.
        menu.CreateCells(Contents(3));
        Host.Frames(200);
        Near(Top, menu.allCells[1]);
    }

    // Preset cells are placed and, with irradiation, turned to face out; in Once mode a long drag turns one step.
    [Fact]
    public void PresetRingOnceModeTurnsOneStep()
    {
        var menu = Menu<RingMenu>("Ring");
        var cells = Enumerable.Range(0, 4).Select(i => (ICell)MakeCell(menu.transform, "c" + i)).ToArray();
        Set(menu, "m_AllCells", cells);
        menu.irradiation = true;
        menu.gameObject.AddComponent<Image>();
        var drag = Host.AddComponent<DragRing>(menu.gameObject);
        drag.target = menu;
        drag.switchMode = DragRing.ESwitchMode.Once;
        menu.gameObject.SetActive(true);
        Near(new Vector2(400, -500), cells[2]);
        Assert.Equal(270f, cells[1].transform.localRotation.eulerAngles.z, 3);
        Host.Frame();

        Drag(drag, new Vector2(500, -300), new Vector2(400, -400), new Vector2(300, -300), new Vector2(400, -200));
        Assert.Equal(new[] { "Ring Left 3 Normal" }, Events);
    }
}
