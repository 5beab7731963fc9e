using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Menu;

// What the editor would have laid in a scene for the menu tests: a canvas, menus, text cells, and the
// serialized values the inspector sets.
public abstract class MenuTest : IDisposable
{
    protected readonly List<string> Events = new List<string>();
    protected readonly GameObject Canvas;

    protected MenuTest()
    {
        Host.Reset();
        Canvas = Ui("Canvas", null, 800, 600);
        Canvas.AddComponent<Canvas>();
        Canvas.AddComponent<CanvasScaler>();
    }

    public virtual void Dispose() => Host.Reset();

    protected static GameObject Ui(string name, Transform parent, float w = 100, float h = 30)
    {
        var g = new GameObject(name);
        g.AddComponent<RectTransform>().sizeDelta = new Vector2(w, h);
        if (parent != null) g.transform.SetParent(parent, false);
        return g;
    }

    protected static Cell MakeCell(Transform parent, string name)
    {
        var g = Ui(name, parent);
        var text = g.AddComponent<Text>();
        var cell = Host.AddComponent<Cell>(g);
        cell.text = text;
        return cell;
    }

    protected static string TextOf(ICell cell) => cell.GetComponent<Text>().text;

    protected static List<Content> Contents(int n)
    {
        var list = new List<Content>();
        for (int i = 0; i < n; i++) list.Add(new Content { text = "Cell " + i });
        return list;
    }

    // A menu on an inactive object, so that its settings are in place before its Awake.
    protected T Menu<T>(string name, float w = 400, float h = 300) where T : IMenu
    {
        var g = Ui(name, Canvas.transform, w, h);
        g.SetActive(false);
        var menu = Host.AddComponent<T>(g);
        menu.AddOnClickListener((i, k, s) => Events.Add($"{name} click {i} {k} {s}"));
        menu.AddOnChangeOptionListener((i, d, r) => Events.Add($"{name} {d} {i} {r}"));
        return menu;
    }

    protected RectTransform Content;

    // A vertical list inside a 160x90 scroll view: three rows of 30 show at a time.
    protected RectMenu ScrollList(IMenuNeat.EMenuMode mode)
    {
        var menu = Menu<RectMenu>("Scroll");
        var view = Ui("View", menu.transform, 160, 90);
        var scroll = Host.AddComponent<ScrollMenuRect>(view);
        Content = Ui("Content", view.transform).GetComponent<RectTransform>();
        scroll.content = Content;
        menu.scrollRect = scroll;
        menu.isScroll = true;
        menu.menuMode = mode;
        menu.operaDirection = IMenuNeat.ELayoutMode.Vertical;
        menu.verticalCycle = ECycleMode.None;
        return menu;
    }

    // A pointer press and release on a cell or sub-cell, as the EventSystem sends them.
    protected static void PointerClick(Component target)
    {
        var e = new PointerEventData { position = new Vector2(5, 5), button = PointerEventData.InputButton.Left };
        ((IPointerDownHandler)target).OnPointerDown(e);
        ((IPointerUpHandler)target).OnPointerUp(e);
        ((IPointerClickHandler)target).OnPointerClick(e);
    }

    // Cells built in code and handed out through the menu's pool method.
    protected static void UsePool(IMenu menu) =>
        menu.SetObjectPoolMethod((sender, n) => MakeCell(null, "pooled"), (sender, cell) => UnityEngine.Object.Destroy(cell.gameObject));

    // A serialized field the inspector sets.
    protected static void Set(object target, string field, object value) => Host.Set(target, field, value);

    // One fresh press of a key: held for a frame, then a frame with nothing held.
    protected static void Tap(KeyCode key)
    {
        Host.Input.Tap(key);
        Host.Frames(2);
    }

    protected static void ChangeOption(IOperator op, EDirection dir, bool restart = true) => op.ChangeOption(dir, restart);
}
