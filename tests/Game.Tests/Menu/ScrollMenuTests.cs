using System.Linq;
using UnityEngine;
using UnityEngine.UI.Menu;
using Xunit;

public class ScrollMenuTests : MenuTest
{
    static void Down(IOperator op, int times)
    {
        for (int i = 0; i < times; i++) op.ChangeOption(EDirection.Down, true);
        Host.Frames(30);
    }

    // J13: moving past the visible rows scrolls the content so the focused row shows; a long spawned list keeps
    // only the cells near the view and hands them to the entries scrolled into it.
    [Fact]
    public void FocusScrollsSpawnedList()
    {
        var menu = ScrollList(IMenuNeat.EMenuMode.Spawn);
        UsePool(menu);
        menu.gameObject.SetActive(true);
        menu.CreateCells(Contents(20));
        Host.Frame();
        Assert.Equal(5, Content.childCount);

        Down(menu, 2);
        Assert.Equal(0f, Content.anchoredPosition.y);
        Down(menu, 4);
        // Row 6 ends at 7 x 30 = 210, 120 below the view's 90.
        Assert.Equal(120f, Content.anchoredPosition.y, 3);
        // The five cells serve the rows round the view centre (row 5).
        var shown = Content.Cast<Transform>().Select(t => t.GetComponent<Cell>()).ToList();
        var sixth = shown.Single(c => TextOf(c) == "Cell 6");
        Assert.Equal(new Vector2(80, -195), sixth.GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(new[] { "Cell 3", "Cell 4", "Cell 5", "Cell 6", "Cell 7" }, shown.Select(TextOf).OrderBy(t => t.Length).ThenBy(t => t));
    }

    // Preset cells scrolled far out of view are hidden but stay operable, so the focus can come back to them.
    [Fact]
    public void PresetHidesFarCellsButKeepsThemOperable()
    {
        var menu = ScrollList(IMenuNeat.EMenuMode.Preset);
        var cells = Enumerable.Range(0, 12).Select(i => (ICell)MakeCell(Content, "c" + i)).ToArray();
        Set(menu, "m_AllCells", cells);
        menu.gameObject.SetActive(true);
        Host.Frame();

        Down(menu, 11);
        Assert.Equal(270f, Content.anchoredPosition.y, 3);
        Assert.False(cells[0].gameObject.activeSelf);
        Assert.True(cells[9].gameObject.activeSelf);
        Assert.True(menu.IsCellOperable(0));
        menu.SetFocus(0);
        Host.Frames(30);
        Assert.Equal(0f, Content.anchoredPosition.y, 3);
        Assert.True(cells[0].gameObject.activeSelf);
    }

    // An empty list (no favourites yet) leaves the spawned list empty; its old cells go back to the pool.
    [Fact]
    public void EmptySpawnedListHasNoCells()
    {
        var menu = ScrollList(IMenuNeat.EMenuMode.Spawn);
        UsePool(menu);
        menu.gameObject.SetActive(true);
        menu.CreateCells(Contents(4));
        menu.CreateCells(Contents(0));
        Host.Frame();
        Assert.Empty(menu.allCells);
        Assert.Equal(0, Content.childCount);
        menu.CreateCells(Contents(2));
        Assert.Equal("Cell 1", TextOf(menu.allCells[1]));
    }
}
