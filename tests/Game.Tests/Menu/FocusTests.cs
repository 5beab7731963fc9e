using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Menu;
using Xunit;

public class FocusTests : MenuTest
{
    readonly Sprite m_Plain = new Sprite(), m_Lit = new Sprite();

    // A cell carrying every focus effect: on itself scale, alpha and the cursor; on children colour, sprite,
    // position, rotation and the distance-graded alpha.
    ICell EffectCell(Transform parent, int i, ICursor cursor)
    {
        var cell = MakeCell(parent, "c" + i);
        var scale = Host.AddComponent<FocusScale>(cell.gameObject);
        scale.target = cell.transform; scale.focus = 2 * Vector3.one;
        var alpha = Host.AddComponent<FocusAlpha>(cell.gameObject);
        alpha.target = cell.text; alpha.normal = 0.5f;
        var focusCursor = Host.AddComponent<FocusCursor>(cell.gameObject);
        focusCursor.cursor = cursor; focusCursor.focusTransform = cell.transform;
        var look = Ui("look", cell.transform);
        var color = Host.AddComponent<FocusColor>(look);
        color.target = look.AddComponent<Image>(); color.focus = Color.red;
        var sprite = Host.AddComponent<FocusSprite>(look);
        sprite.target = look.GetComponent<Image>(); sprite.normal = m_Plain; sprite.focus = m_Lit;
        var move = Host.AddComponent<FocusPosition>(look);
        move.target = look.transform; move.focusOffset = new Vector3(0, 10, 0);
        var turn = Host.AddComponent<FocusRotation>(look);
        turn.target = look.transform; turn.focus = new Vector3(0, 0, 90);
        var shade = Ui("shade", cell.transform);
        var gradient = Host.AddComponent<FocusGradientAlpha>(shade);
        gradient.target = shade.AddComponent<Image>();
        return cell;
    }

    static float Scale(ICell c) => c.transform.localScale.x;
    static Transform Look(ICell c) => c.transform.Find("look");
    static float Shade(ICell c) => c.transform.Find("shade").GetComponent<Image>().color.a;

    // J16: the focused cell's effects tween to their focus values and the others back to normal; the graded
    // alpha follows the distance to the focus; the hidden cursor jumps onto the focused cell, then glides after it.
    [Fact]
    public void EffectsTweenToFocusAndDistance()
    {
        var menu = Menu<RectMenu>("Fx");
        menu.operaDirection = IMenuNeat.ELayoutMode.Vertical;
        var cursorObject = Ui("Cursor", Canvas.transform);
        cursorObject.SetActive(false);
        var cursor = Host.AddComponent<CursorTranslate>(cursorObject);
        var cells = Enumerable.Range(0, 3).Select(i => EffectCell(menu.transform, i, cursor)).ToArray();
        Set(menu, "m_AllCells", cells);
        menu.gameObject.SetActive(true);
        Host.Frames(30);
        Assert.Equal(new[] { 2f, 1f, 1f }, cells.Select(Scale));
        Assert.Equal(new[] { 1f, 0.75f, 0.5f }, cells.Select(Shade));
        Assert.Equal(0.5f, cells[1].GetComponent<Text>().color.a, 3);
        Assert.Equal(Color.red, Look(cells[0]).GetComponent<Image>().color);
        Assert.Same(m_Lit, Look(cells[0]).GetComponent<Image>().sprite);
        Assert.Equal(cells[0].transform.position, cursor.transform.position);

        ((IOperator)menu).ChangeOption(EDirection.Down, true);
        Host.Frames(3);
        Assert.Equal(1.5f, Scale(cells[1]), 2);
        Host.Frames(60);
        Assert.Equal(new[] { 1f, 2f, 1f }, cells.Select(Scale));
        Assert.Equal(new[] { 0.75f, 1f, 0.75f }, cells.Select(Shade));
        Assert.Equal(Color.white, Look(cells[0]).GetComponent<Image>().color);
        Assert.Same(m_Plain, Look(cells[0]).GetComponent<Image>().sprite);
        Assert.Equal(new Vector3(0, 10, 0), Look(cells[1]).localPosition);
        Assert.Equal(90f, Look(cells[1]).localEulerAngles.z, 3);
        Assert.Equal(Vector3.zero, Look(cells[0]).localPosition);
        Assert.Equal(cells[1].transform.position, cursor.transform.position);
    }

    // A disabled cell takes the disable look, and with isDisableFocus the focus may land on it (DisableFocus);
    // a scale set to defocus after focusing pulses out and back (at 60 fps its tween lands exactly on 1).
    [Fact]
    public void DisabledLooksAndPulse()
    {
        var menu = Menu<RectMenu>("Fx");
        menu.isDisableFocus = true;
        var cells = Enumerable.Range(0, 2).Select(i => (ICell)MakeCell(menu.transform, "c" + i)).ToArray();
        var alphas = cells.Select(c => { var a = Host.AddComponent<FocusAlpha>(c.gameObject); a.target = c.GetComponent<Text>(); return a; }).ToArray();
        var pulse = Host.AddComponent<FocusScale>(cells[1].gameObject);
        pulse.target = cells[1].transform; pulse.focus = 2 * Vector3.one; pulse.defocusAfterFocusing = true;
        Set(menu, "m_AllCells", cells);
        menu.gameObject.SetActive(true);
        menu.SetCellEnable(1, false);
        Host.Frames(30);
        Assert.Equal(0.125f, cells[1].GetComponent<Text>().color.a, 3);

        ((IOperator)menu).ChangeOption(EDirection.Right, true);
        Host.Frames(6);
        Assert.Equal(2f, cells[1].transform.localScale.x, 3);
        Host.Frames(30);
        Assert.Equal(0.25f, cells[1].GetComponent<Text>().color.a, 3);
        Assert.Equal(0.75f, cells[0].GetComponent<Text>().color.a, 3);
        Assert.Equal(1f, cells[1].transform.localScale.x, 3);
    }

    // A change to a status whose pose already shows (Normal to Disable at rest) still finishes; a quick set
    // on a gradient item stores its status, so a later change from it begins.
    [Fact]
    public void StatusChangesAtRestFinish()
    {
        var menu = Menu<RectMenu>("Fx");
        var cells = Enumerable.Range(0, 2).Select(i => (ICell)MakeCell(menu.transform, "c" + i)).ToArray();
        var scale = Host.AddComponent<FocusScale>(cells[1].gameObject);
        scale.target = cells[1].transform;
        scale.AddOnFinishedListener(s => Events.Add("scale finished " + s));
        var gradient = Host.AddComponent<FocusGradientAlpha>(cells[1].gameObject);
        gradient.target = cells[1].GetComponent<Text>();
        gradient.AddOnBeginListener(s => Events.Add("gradient begin " + s));
        Set(menu, "m_AllCells", cells);
        menu.gameObject.SetActive(true);
        Host.Frames(30);
        Events.Clear();
        menu.SetCellEnable(1, false);
        Host.Frames(2);
        gradient.QuickSetStatus(true, false);
        gradient.SetStatus(false, false);
        Assert.Equal(new[] { "gradient begin Disable", "scale finished Disable", "gradient begin Normal", "gradient begin Disable" }, Events);
    }
}
