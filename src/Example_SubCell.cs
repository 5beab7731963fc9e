/*
 * Updates a label from menu cell events: clicks show the cell and sub-cell index, and changes show
 * the new index and the change result.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Menu;

public class Example_SubCell : MonoBehaviour
{
    public Text text;

    public void OnClick(int index, EasyKeyCode key, int sub)
    {
        text.text = string.Format("Click on cell : {0}", index) + ", " + string.Format("Sub cell : {0}", sub);
    }

    public void OnChange(int index, EDirection direction, EChangeResult result)
    {
        text.text = string.Format("Switch to cell : {0}", index) + ", " + string.Format("Change result : {0}", result);
    }
}
