using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI.Menu;
using Xunit;

public class CustomMenuTests : MenuTest
{
    // J14: the focus follows each cell's own up/down/left/right indices, passing over cells that are disabled;
    // a cell pointing to itself ends that way.
    [Fact]
    public void FocusFollowsNeighbourIndices()
    {
        var menu = Menu<CustomMenu>("Custom");
        var cells = Enumerable.Range(0, 4).Select(i => MakeCell(menu.transform, "c" + i)).ToArray();
        for (int i = 0; i < 4; i++) cells[i].upOptionIndex = cells[i].downOptionIndex = cells[i].leftOptionIndex = cells[i].rightOptionIndex = i;
        cells[0].rightOptionIndex = 1; cells[1].rightOptionIndex = 2;
        cells[2].leftOptionIndex = 1; cells[1].leftOptionIndex = 0;
        cells[0].downOptionIndex = 3; cells[3].upOptionIndex = 0;
        Set(menu, "m_AllCells", cells.Cast<ICell>().ToArray());
        menu.gameObject.SetActive(true);

        IOperator op = menu;
        op.ChangeOption(EDirection.Right, true);
        op.ChangeOption(EDirection.Right, true);
        op.ChangeOption(EDirection.Right, true);
        menu.SetCellEnable(1, false);
        op.ChangeOption(EDirection.Left, true);
        op.ChangeOption(EDirection.Down, true);
        op.ChangeOption(EDirection.Up, true);
        op.Click(EasyKeyCode.Return);
        Assert.Equal(new[] { "Custom Right 1 Normal", "Custom Right 2 Edge", "Custom Right 2 Exceeded", "Custom Left 0 Edge",
            "Custom Down 3 Edge", "Custom Up 0 Edge", "Custom click 0 Return 0" }, Events);
    }

    // A right click on a cell reports Mouse1 and a middle click Mouse2, as Unity numbers the mouse buttons.
    [Fact]
    public void PointerButtonsReportUnityMouseCodes()
    {
        var menu = Menu<CustomMenu>("Custom");
        var cell = MakeCell(menu.transform, "c0");
        Set(menu, "m_AllCells", new ICell[] { cell });
        menu.gameObject.SetActive(true);
        foreach (var button in new[] { PointerEventData.InputButton.Right, PointerEventData.InputButton.Middle })
            ((IPointerClickHandler)cell).OnPointerClick(new PointerEventData { button = button });
        Assert.Equal(new[] { "Custom click 0 Mouse1 0", "Custom click 0 Mouse2 0" }, Events);
    }
}
