/*
 * Draws a centred 400 by 100 box with a Connecting label and Photon's detailed connection state,
 * then disables itself once a room is joined.
 */
using UnityEngine;

public class loading : MonoBehaviour
{
    public GUISkin Skin;
    void OnGUI()
    {
        if (Skin != null)
        {
            GUI.skin = Skin;
        }

        float h = 400f;
        float v = 100f;

        Rect ScreenRect = new Rect((Screen.width - h) / 2, (Screen.height - v) / 2, h, v);
        GUILayout.BeginArea(ScreenRect, GUI.skin.box);

        // The label style needs the active skin to have at least one custom style.
        GUILayout.Label("Connecting" + GetConnectingDots(), GUI.skin.customStyles[0]);

        GUILayout.Label("Status: " + PhotonNetwork.connectionStateDetailed);
        GUILayout.EndArea();


        if (PhotonNetwork.inRoom)
        {
            this.enabled = false;
        }
    }

    private string GetConnectingDots()
    {
        string dots = string.Empty;
        // One dot is added every third of a second, from 0 up to 3, then the count wraps. At 2.0
        // s, 6 % 4 gives two dots.
        for (int i = Mathf.FloorToInt((Time.timeSinceLevelLoad * 3) % 4); i > 0; i--) dots += " .";
        return dots;
    }
}
