/*
 * Holds the string that Cell.SetContent copies into its Text component.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Menu
{
    public class Content : IContent
    {
        public string text;
    }
}
