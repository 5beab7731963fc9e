using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Menu;
using Xunit;

public class ExampleTests : MenuTest
{
    static Text Label() => new GameObject("Label").AddComponent<Text>();

    // J19: Example_A fills its scrolling menu with 1000 cells and Example_B its list with 8; the handlers wired to
    // the menus' events (Example_A/B, Example_Click, Example_SubCell) report clicks, sub-cell clicks and changes.
    [Fact]
    public void SampleMenusReportTheirEvents()
    {
        var listA = ScrollList(IMenuNeat.EMenuMode.Spawn);
        UsePool(listA);
        var a = new GameObject("A").AddComponent<Example_A>();
        a.menu = listA; a.text = Label();
        listA.AddOnChangeOptionListener(a.OnChange);
        var listB = Menu<RectMenu>("B");
        listB.menuMode = IMenuNeat.EMenuMode.Spawn;
        listB.SetObjectPoolMethod((sender, n) =>
        {
            var cell = MakeCell(null, "pooled");
            Host.AddComponent<SubCell>(Ui("Sub", cell.transform)).clickParameter = 2;
            return cell;
        }, (sender, cell) => { });
        var b = new GameObject("B").AddComponent<Example_B>();
        b.menu = listB; b.text = Label();
        var click = new GameObject("Click").AddComponent<Example_Click>();
        click.text = Label();
        var sub = new GameObject("Sub").AddComponent<Example_SubCell>();
        sub.text = Label();
        listB.AddOnClickListener(click.OnClick);
        listB.AddOnClickListener(sub.OnClick);
        listA.gameObject.SetActive(true);
        listB.gameObject.SetActive(true);
        Host.Frame();

        Assert.True(listA.IsCellOperable(999) && !listA.IsCellOperable(1000));
        ((IOperator)listA).ChangeOption(EDirection.Up, true);
        Assert.Equal("Switch to cell : 0, Change result : Exceeded", a.text.text);
        Assert.Equal(8, listB.allCells.Length);
        PointerClick(listB.allCells[2].GetComponentInChildren<SubCell>());
        Assert.Equal("Click on cell : 2", click.text.text);
        Assert.Equal("Click on cell : 2, Sub cell : 2", sub.text.text);
    }

    // Example_Navigator reports a page exchange from a menu to a plain page (Example_PageTest), which then
    // takes input.
    [Fact]
    public void NavigatorSampleReportsExchange()
    {
        var menu = Menu<RectMenu>("Menu");
        menu.menuMode = IMenuNeat.EMenuMode.Spawn;
        UsePool(menu);
        var page = Ui("Page", Canvas.transform).AddComponent<Example_PageTest>();
        page.gameObject.SetActive(false);
        var go = new GameObject("Navigator");
        go.SetActive(false);
        var navigator = Host.AddComponent<Navigator>(go);
        var data = new PageData { sourcePage = menu };
        data.allNavigationDatas.Add(new ListenerData { key = EasyKeyCode.Return, index = -1, nextPage = page, hideSource = true });
        navigator.pageDatas.Add(data);
        var sample = new GameObject("Sample").AddComponent<Example_Navigator>();
        sample.navigator = navigator; sample.text = Label();
        navigator.AddOnExchangeListener(sample.OnExchange);
        menu.gameObject.SetActive(true);
        menu.CreateCells(Contents(2));
        go.SetActive(true);

        ((IOperator)menu).Click(EasyKeyCode.Return);
        Assert.Equal("From Menu to the Page!", sample.text.text);
        Assert.True(page.operating && page.gameObject.activeSelf);
        Assert.False(menu.operating || menu.gameObject.activeSelf);
    }

    // CubeMove moves its cube 5 units a second up for a held d-pad up, on whichever pad is plugged in.
    [Fact]
    public void CubeMovesWithDPad()
    {
        string system = SystemInfo.operatingSystem;
        SystemInfo.operatingSystem = "Linux 6.8 Ubuntu 64bit";
        Host.Input.JoystickNames = new[] { "Microsoft X-Box 360 pad" };
        var cube = new GameObject("Cube").AddComponent<CubeMove>();
        Host.Frame();
        Host.Input.SetAxis(InputDefine.GetAxisName(7, 1), -1f);
        Host.Frames(31);  // the first of them reads the axis before EasyInput has seen it move
        SystemInfo.operatingSystem = system;
        Assert.Equal(2.5f, cube.transform.position.y, 3);
        Assert.Equal(0f, cube.transform.position.x);
    }
}
