using System.Linq;
using UnityEngine;
using UnityEngine.UI.Menu;
using Xunit;

public class ObjectPoolTests : MenuTest
{
    // A spawned menu, hidden, that fills itself with 8 cells when first shown (an Example_B on it).
    RectMenu FilledMenu(string name)
    {
        var menu = Menu<RectMenu>(name);
        menu.menuMode = IMenuNeat.EMenuMode.Spawn;
        menu.gameObject.AddComponent<Example_B>().menu = menu;
        return menu;
    }

    // J18: Example_ObjectPool makes its ten cells up front and shows menu A, which takes eight of them; a click on
    // A hides it, gives its cells back to the pool and shows B, which is built from pooled cells.
    [Fact]
    public void MenusShareThePooledCells()
    {
        var prototype = Host.MakePrefab(() =>
        {
            var g = Ui("Prototype", null);
            Host.AddComponent<Example_CustomCell>(g);
            return g;
        });
        var sampleObject = new GameObject("Sample");
        sampleObject.SetActive(false);
        var sample = sampleObject.AddComponent<Example_ObjectPool>();
        var a = FilledMenu("A");
        var b = FilledMenu("B");
        sample.menu_A = a; sample.menu_B = b; sample.menu_C = FilledMenu("C");
        sample.cellPrototype = prototype.GetComponent<Example_CustomCell>();
        sampleObject.SetActive(true);
        a.AddOnClickListener(sample.OnClickMenu_A);
        Host.Frames(2);

        Assert.True(a.gameObject.activeSelf);
        var cellsOfA = a.allCells;
        Assert.Equal(8, cellsOfA.Length);
        ((IOperator)a).Click(EasyKeyCode.Return);
        Host.Frames(2);
        Assert.False(a.gameObject.activeSelf);
        Assert.Empty(a.allCells);
        // B takes the two cells still idle, then six of those A gave back: no cell is made beyond the ten.
        Assert.Equal(6, b.allCells.Intersect(cellsOfA).Count());
        Assert.Equal(10, b.allCells.Union(cellsOfA).Count());
        Assert.All(b.allCells, c => Assert.Same(b.transform, c.transform.parent));
    }
}
