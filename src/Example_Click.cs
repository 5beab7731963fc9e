/*
 * Writes the index of a clicked cell, or the index and result of a cell switch, into a text label;
 * it builds no cells itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Menu;

public class Example_Click : MonoBehaviour
{
    // Text
    public Text text;

    public void OnClick(int index, EasyKeyCode key, int sub)
    {
        this.text.text = string.Format("Click on cell : {0}", index);
    }

    public void OnChange(int index, EDirection direction, EChangeResult result)
    {
        this.text.text = string.Format("Switch to cell : {0}", index) + ", "
                        + string.Format("Change result : {0}", result);
    }
}
