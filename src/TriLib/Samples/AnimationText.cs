/*
 * Wraps a UI Text on the same object and, when it is selected, passes its current text to the
 * asset loader window's HandleEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace TriLib.Samples
{
    public class AnimationText : MonoBehaviour, ISelectHandler
    {
        public string Text
        {
            get
            {
                // Looks up the Text component on every get and set.
                return GetComponent<Text>().text;
            }
            set
            {
                GetComponent<Text>().text = value;
            }
        }

        public void OnSelect(BaseEventData eventData)
        {
            AssetLoaderWindow.Instance.HandleEvent(Text);
        }
    }
}
