using UnityEngine;
using UnityEngine.UI.Menu;
using Xunit;

public class NavigatorTests : MenuTest
{
    RectMenu m_A, m_B;
    Navigator m_Navigator;

    // Two spawned menu pages with fade clips of the given lengths, B hidden; the navigator's first page is A, and A's rule leads to B.
    void Pages(ListenerData rule, float fadeOutA, float fadeInB)
    {
        m_A = Page("A", fadeOutA, false);
        m_B = Page("B", fadeInB, true);
        m_B.gameObject.SetActive(false);
        m_B.operating = false;
        var go = new GameObject("Navigator");
        go.SetActive(false);
        m_Navigator = Host.AddComponent<Navigator>(go);
        rule.index = -1;
        rule.nextPage = m_B;
        var first = new PageData { sourcePage = m_A };
        first.allNavigationDatas.Add(rule);
        m_Navigator.pageDatas.Add(first);
        m_Navigator.pageDatas.Add(new PageData { sourcePage = m_B });
        m_Navigator.AddOnExchangeListener((s, n) => Events.Add($"exchange {s.name} {n.name}"));
        m_Navigator.AddOnExchangeFinishedListener((s, n) => Events.Add($"finished {s.name} {n.name}"));
        go.SetActive(true);
    }

    RectMenu Page(string name, float fade, bool fadeIn)
    {
        var menu = Menu<RectMenu>(name);
        menu.menuMode = IMenuNeat.EMenuMode.Spawn;
        UsePool(menu);
        menu.gameObject.SetActive(true);
        menu.CreateCells(Contents(3));
        if (fade == 0f) return menu;
        var clip = new AnimationClip { length = fade };
        var fader = Host.AddComponent<FadeAnimation>(menu.gameObject);
        if (fadeIn) fader.clipFadeIn = clip; else fader.clipFadeOut = clip;
        fader.target = menu.gameObject;
        return menu;
    }

    // J15: a click matching A's rule hides A and opens B; B takes input only once its fade-in clip has played.
    [Fact]
    public void ClickOpensNextPageAfterItsFade()
    {
        Pages(new ListenerData { type = ListenerData.EListenerType.OnClick, key = EasyKeyCode.Return, hideSource = true }, 0f, 0.5f);
        Assert.True(m_A.operating && m_A.isFocused);
        ((IOperator)m_A).Click(EasyKeyCode.Return);
        Assert.False(m_A.gameObject.activeSelf || m_A.operating);
        Assert.True(m_B.gameObject.activeSelf);
        Host.Frames(20);
        Assert.False(m_B.operating);
        Host.Frames(20);
        Assert.True(m_B.operating && m_B.isFocused);
        Assert.Equal(new[] { "A click 0 Return 0", "exchange A B", "finished A B" }, Events);
    }

    // The fade order chosen for a change rule: which page shows and takes input while the fades (0.5 s each) run.
    [Theory]
    [InlineData(EFadeMode.FadeOutFadeIn, false, false)]
    [InlineData(EFadeMode.FadeInFadeOut, true, false)]
    [InlineData(EFadeMode.Simultaneously, false, true)]
    public void FadeOrder(EFadeMode mode, bool sourceShownMidway, bool nextOperatingMidway)
    {
        Pages(new ListenerData { type = ListenerData.EListenerType.OnChange, direction = EDirection.Down, changeResult = EChangeResult.None,
            fadeMode = mode, hideSource = true, defocusSource = true }, 0.5f, 0.5f);
        ((IOperator)m_A).ChangeOption(EDirection.Down, true);
        Host.Frames(36);
        Assert.Equal(sourceShownMidway, m_A.gameObject.activeSelf);
        Assert.Equal(nextOperatingMidway, m_B.operating);
        Host.Frames(36);
        Assert.False(m_A.gameObject.activeSelf || m_A.isFocused);
        Assert.True(m_B.operating && m_B.gameObject.activeSelf);
    }

    // Closing the operating pages reports once A's fade-out has played, also on the object its fade was
    // moved to; a second close, with no page operating any more, reports at once.
    [Fact]
    public void CloseReportsAlsoWithNoPageOperating()
    {
        Pages(new ListenerData(), 0.5f, 0f);
        m_A.GetComponent<FadeAnimation>().target = Ui("Look", m_A.transform);
        m_Navigator.CloseActivityPages(() => Events.Add("closed"));
        Assert.False(m_A.operating);
        Host.Frames(40);
        Assert.False(m_A.gameObject.activeSelf);
        m_Navigator.CloseActivityPages(() => Events.Add("closed again"));
        Assert.Equal(new[] { "closed", "closed again" }, Events);
    }

    // A fade-out whose finish starts a fade-in of the same page: the fade-in reports only once its clip has played.
    [Fact]
    public void FadeInChainedOnFadeOutWaitsForItsClip()
    {
        Pages(new ListenerData(), 0.5f, 0f);
        m_A.GetComponent<FadeAnimation>().clipFadeIn = new AnimationClip { length = 0.5f };
        m_A.FadeOut(i => { Events.Add("out"); m_A.FadeIn(n => Events.Add("in"), i); }, new NavigationInfor());
        Host.Frames(40);
        Assert.Equal(new[] { "out" }, Events);
        Host.Frames(40);
        Assert.Equal(new[] { "out", "in" }, Events);
    }
}
