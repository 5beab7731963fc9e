/*
 * Fills a menu with 1000 text cells at start, and shows the latest click or cell switch in a text
 * label.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Menu;

public class Example_A : MonoBehaviour
{
    // Menu Neat
    public IMenuNeat menu;

    // Text
    public Text text;
    
    void Start()
    {
        if (menu == null)
            return;

        // Cell i is labelled "Cell i", so one CreateCells call receives "Cell 0" through "Cell
        // 999".
        List<Content> contents = new List<Content>();

        for (int i = 0; i < 1000; i++)
        {
            Content content = new Content();
            content.text = "Cell " + i;
            contents.Add(content);
        }

        menu.CreateCells(contents);
    }

    public void OnClick(int index, EasyKeyCode key, int sub)
    {
        this.text.text = string.Format("Click on cell : {0}", index);
    }

    /// <summary>
    /// Reports the new index together with its change result.
    /// </summary>
    public void OnChange(int index, EDirection direction, EChangeResult result)
    {
        this.text.text = string.Format("Switch to cell : {0}", index) + ", "
                        + string.Format("Change result : {0}", result);
    }
}
