using System.Linq;
using UnityEngine;
using UnityEngine.UI.Menu;
using Xunit;

public class RectMenuTests : MenuTest
{
    // A spawned vertical list with a keyboard controller.
    RectMenu KeyboardList(int count, ECycleMode cycle)
    {
        var menu = Menu<RectMenu>("List");
        menu.menuMode = IMenuNeat.EMenuMode.Spawn;
        menu.operaDirection = IMenuNeat.ELayoutMode.Vertical;
        menu.verticalCycle = cycle;
        UsePool(menu);
        Host.AddComponent<Keyboard>(menu.gameObject).target = menu;
        menu.gameObject.SetActive(true);
        menu.CreateCells(Contents(count));
        Host.Frame();
        return menu;
    }

    // J10: a spawned vertical list driven by the keyboard: arrows move the focus, the edge behaves as the cycle
    // mode says, Return clicks the focused cell.
    [Fact]
    public void KeyboardMovesSpawnedListAndClicks()
    {
        var menu = KeyboardList(5, ECycleMode.None);

        Assert.Equal("Cell 3", TextOf(menu.allCells[3]));
        for (int i = 0; i < 5; i++) Tap(KeyCode.DownArrow);
        Tap(KeyCode.Return);
        Assert.Equal(new[] { "List Down 1 Normal", "List Down 2 Normal", "List Down 3 Normal", "List Down 4 Edge", "List Down 4 Exceeded", "List click 4 Return 0" },
            Events.Where(e => !e.Contains("Arrow")));

        Events.Clear();
        menu.verticalCycle = ECycleMode.Always;
        Tap(KeyCode.DownArrow);
        Tap(KeyCode.UpArrow);
        Assert.Equal(new[] { "List Down 0 Cycle", "List Up 4 Cycle" }, Events.Where(e => !e.Contains("click")));
    }

    // Postpone stops at the edge while the key is held and wraps on the next fresh press.
    [Fact]
    public void PostponeWrapsOnlyOnFreshPress()
    {
        KeyboardList(3, ECycleMode.Postpone);

        Host.Input.Press(KeyCode.DownArrow);
        Host.Frames(30);
        Host.Input.Release(KeyCode.DownArrow);
        Host.Frame();
        Tap(KeyCode.DownArrow);
        Assert.Equal(new[] { "List Down 1 Normal", "List Down 2 Edge", "List Down 2 Exceeded", "List Down 0 Cycle" },
            Events.Where(e => !e.Contains("click")));
    }

    // Preset cells are laid on the grid from the anchor; Right moves a whole column, Down within it.
    [Fact]
    public void PresetGridLaidFromAnchor()
    {
        var menu = Menu<RectMenu>("Grid");
        var cells = Enumerable.Range(0, 6).Select(i => (ICell)MakeCell(menu.transform, "c" + i)).ToArray();
        Set(menu, "m_AllCells", cells);
        Set(menu, "m_ParallelCount", 3);
        menu.cellAnchor = RectMenu.ECellAnchor.UpperLeft;
        menu.cellSize = new Vector2(100, 50);
        menu.gameObject.SetActive(true);

        // UpperLeft puts the first cell's top-left corner at the centre of the 400x300 table.
        Assert.Equal(new Vector2(250, -175), cells[0].GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(new Vector2(350, -225), cells[4].GetComponent<RectTransform>().anchoredPosition);
        IOperator op = menu;
        ChangeOption(op, EDirection.Right);
        ChangeOption(op, EDirection.Down);
        ChangeOption(op, EDirection.Right);
        Assert.Equal(new[] { "Grid Right 3 Edge", "Grid Down 4 Normal", "Grid Right 1 Cycle" }, Events);
    }

    // A shorter list rebuilt on the same menu (all skins, then the favourites) leaves no old cells on show.
    [Fact]
    public void ShorterListRecyclesOldCells()
    {
        var menu = KeyboardList(5, ECycleMode.None);
        var old = menu.allCells;
        menu.CreateCells(Contents(2));
        Host.Frame();
        Assert.Equal(2, menu.allCells.Length);
        Assert.Equal(2, menu.transform.childCount);
        Assert.True(old[4] == null);
    }

    // A cell template with no parent (a prefab) spawns the list under the menu.
    [Fact]
    public void ParentlessOriginalSpawnsUnderMenu()
    {
        var menu = Menu<RectMenu>("List");
        menu.menuMode = IMenuNeat.EMenuMode.Spawn;
        menu.cellOriginal = MakeCell(null, "prefab");
        menu.gameObject.SetActive(true);
        menu.CreateCells(Contents(2));
        Assert.Equal(2, menu.transform.childCount);
        Assert.Equal("Cell 1", TextOf(menu.allCells[1]));
    }
}
