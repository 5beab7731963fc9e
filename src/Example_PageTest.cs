/*
 * An IPage that keeps the operating flag in a plain field and passes SetVisible straight to the
 * base class.
 */
using UnityEngine;
using UnityEngine.UI.Menu;

public class Example_PageTest : IPage
{
    private bool m_Operating;

    public override bool operating {
        get {
            return m_Operating;
        }
        set {
            m_Operating = value;
        }
    }

    public override void SetVisible(bool isShow)
    {
        base.SetVisible(isShow);
    }
}
