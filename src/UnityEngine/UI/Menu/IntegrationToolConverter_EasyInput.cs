/*
 * Adapts EasyInput to the IIntegrationToolConverter overrides, forwarding each call with the same
 * key or axis and player.
 */
using UnityEngine;

namespace UnityEngine.UI.Menu
{
    public class IntegrationToolConverter_EasyInput : IIntegrationToolConverter
    {
        /// <summary>
        /// Forwards to the signed per-axis reading, while the EasyKeyCode overload below yields a
        /// one-direction value from 0 up.
        /// </summary>
        public override float GetAxis(EasyAxis axis, EPlayer player)
        {
            return EasyInput.GetAxis(axis, player);
        }

        public override float GetAxis(EasyKeyCode key, EPlayer player)
        {
            return EasyInput.GetAxis(key, player);
        }

        public override bool GetKeyDown(EasyKeyCode key, EPlayer player)
        {
            return EasyInput.GetKeyDown(key, player);
        }

        public override bool GetKeyUp(EasyKeyCode key, EPlayer player)
        {
            return EasyInput.GetKeyUp(key, player);
        }
    }

}
