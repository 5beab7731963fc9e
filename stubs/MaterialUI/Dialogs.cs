// Stand-in for the MaterialUI asset (MaterialUI): the progress and alert dialogs, toasts and icons that the skin
// catalogue uses. Dialogs and toasts are scene objects that keep their texts; nothing is drawn. The host presses
// an alert's button through DialogAlert.AffirmativeButtonClicked.
using System;
using UnityEngine;

namespace MaterialUI
{
    public enum MaterialIconEnum { HOURGLASS_EMPTY }

    public class ImageData
    {
        public readonly MaterialIconEnum icon;
        public ImageData(MaterialIconEnum icon) { this.icon = icon; }
    }

    public static class MaterialIconHelper
    {
        public static ImageData GetIcon(MaterialIconEnum icon) => new ImageData(icon);

        public static ImageData GetRandomIcon()
        {
            var all = Enum.GetValues<MaterialIconEnum>();
            return GetIcon(all[UnityEngine.Random.Range(0, all.Length)]);
        }
    }

    public class DialogProgress : MonoBehaviour
    {
        public string titleText, bodyText;
        public ImageData icon;

        public void Hide() => Destroy(gameObject);
    }

    public class DialogAlert : MonoBehaviour
    {
        public string titleText, bodyText, buttonText;
        public ImageData icon;
        internal Action m_onAffirmative;

        public void AffirmativeButtonClicked()
        {
            m_onAffirmative?.Invoke();
            Destroy(gameObject);
        }
    }

    public static class DialogManager
    {
        public static DialogProgress ShowProgressLinear(string bodyText, string titleText, ImageData icon, bool startStationaryAtZero)
        {
            var d = new GameObject("DialogProgress").AddComponent<DialogProgress>();
            d.bodyText = bodyText; d.titleText = titleText; d.icon = icon;
            return d;
        }

        public static DialogAlert ShowAlert(string bodyText, Action onAffirmativeButtonClicked, string affirmativeButtonText, string titleText, ImageData icon)
        {
            var d = new GameObject("DialogAlert").AddComponent<DialogAlert>();
            d.bodyText = bodyText; d.m_onAffirmative = onAffirmativeButtonClicked; d.buttonText = affirmativeButtonText; d.titleText = titleText; d.icon = icon;
            return d;
        }
    }

    public static class ToastManager
    {
        // A toast shows its text for two seconds.
        public static void Show(string content)
        {
            var g = new GameObject("Toast");
            g.AddComponent<UnityEngine.UI.Text>().text = content;
            UnityEngine.Object.Destroy(g, 2f);
        }
    }
}
