/*
 * Starts with an empty button table and no platform list; SetGamePadName later stores a single pad
 * name.
 */
using UnityEngine;

namespace UnityEngine.UI.Menu
{
	public class GamepadConverter_Unknown : IGamepadConverter
	{
		public GamepadConverter_Unknown()
		{
			m_ButtonDatas = new System.Collections.Generic.Dictionary<EasyKeyCode, ButtonData>();
		}

		public void SetGamePadName( string gamepadName )
		{
			m_GamepadNames = new[]{ gamepadName };
		}
	}
}
