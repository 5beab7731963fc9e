using UnityEngine;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// Which joystick slot to read: Player1 is Unity's joystick 1; Anyone reads them all.
    /// </summary>
    public enum EPlayer
    {
        Anyone = -1,
        Player1 = 0, Player2, Player3, Player4, Player5, Player6, Player7, Player8,
    }
}
