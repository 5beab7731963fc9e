using UnityEngine.Events;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// The input face of a menu, driven by the controllers.
    /// </summary>
    public interface IOperator
    {
        void Click(EasyKeyCode key);
        void ChangeOption(EDirection dir, bool restart);
        void AddOperaSwitchListener(UnityAction<bool> onSwitch);
    }
}
