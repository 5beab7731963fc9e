/*
 * Reads keyboard and gamepad input through one API: codes below 5000 go straight to Unity's
 * KeyCode, and higher codes are mapped per joystick slot by a converter chosen from that
 * joystick's name. Before a gamepad query, MakeSure creates the singleton component so its Update
 * runs each frame, and rebuilds converters and axis states when the connected joysticks no longer
 * match them. Update turns axes used as buttons into pressed or released states for GetKey,
 * GetKeyDown and GetKeyUp, while the GetAxis variants read Unity's axes directly. All state is
 * static and shared.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI.Menu
{
    public class EasyInput : ISingleton<EasyInput>
    {
        /// <summary>
        /// Dead-zone half-width around an axis's resting value; readings closer than this count as
        /// released.
        /// </summary>
        private const float DEVIATION = 0.2f;
        private static bool m_IsInitialized = false;

        /// <summary>
        /// One slot per name from Input.GetJoystickNames, in the same order; a slot is null when no
        /// converter matched its name, and slot p is queried as Unity joystick p + 1.
        /// </summary>
        private static IGamepadConverter[] m_AllConverters;

        // 该数据是给 单轴数据和枢纽数据，两个数据产生新状态使用的数据，可以将单轴设定方向的正反（正：单轴摇杆拨到最大，单轴数据加一；反：单轴摇杆拨到最大，单轴数据减一）
        private static Dictionary<string, AxisState> m_PureAxisData;

        public EasyInput()
        {

        }

        /// <summary>
        /// Does nothing until ResetGamepadData has filled the table. The previous state is saved
        /// first, so the two fields differ only in the frame where the state flips.
        /// </summary>
        void Update()
        {
            // 刷新当前。单轴数据
            if (!m_IsInitialized)
                return;

           foreach (KeyValuePair<string, AxisState> d in m_PureAxisData)
           {
                d.Value.prevState = d.Value.currState;

                float currValue = Input.GetAxis(d.Value.axisName);
                // Within DEVIATION of the resting value the axis always counts as released.
                if (Mathf.Abs(currValue - d.Value.normal) < DEVIATION)
                {
                    d.Value.currState = false;

                    d.Value.value = currValue;
                }
                else
                {
                    // Outside the dead zone the state changes only while the stick moves more than
                    // 0.01 further out since last frame; held still it keeps its state. A reversed
                    // entry presses toward the negative side: normal 0, last -0.5, now -0.8 gives
                    // pressed.
                    if (d.Value.isReverse == true)
                    {
                        if (currValue > d.Value.normal + DEVIATION && currValue > d.Value.value + 0.01f)
                        {
                            d.Value.currState = false;
                        }
                        else if (currValue < d.Value.normal - DEVIATION && currValue < d.Value.value - 0.01f)
                        {
                            d.Value.currState = true;
                        }
                    }
                    else
                    {
                        // Forward entries mirror this: normal 0, last 0.5, now 0.9 gives pressed,
                        // while staying at 0.5 leaves the state as it was.
                        if (currValue > d.Value.normal + DEVIATION && currValue > d.Value.value + 0.01f)
                        {
                            d.Value.currState = true;
                        }
                        else if (currValue < d.Value.normal - DEVIATION && currValue < d.Value.value - 0.01f)
                        {
                            d.Value.currState = false;
                        }
                    }
                }

                d.Value.value = currValue;
           }
        }

        /// <summary>
        /// Returns true while the key is held for any selected player. Codes from 5000 up are
        /// converted per joystick slot, skipping other players' slots and slots without a
        /// converter; the first slot reporting the key held wins.
        /// </summary>
        public static bool GetKey(EasyKeyCode key, EPlayer player = EPlayer.Anyone)
        {
            if ((int)key < 5000)
                return Input.GetKey((KeyCode)key);

            MakeSure();
            
            for (int p = 0; p < m_AllConverters.Length; p++)
            {
                // EPlayer values other than Anyone are compared with the zero-based slot index.
                if (player != EPlayer.Anyone && p != (int)player)   continue;
                if (m_AllConverters[p] == null) continue;


                ButtonData btnData = m_AllConverters[p].Convert(key);
                // Both is read as a button here, while GetAxis and GetAxisRaw read it as an axis.
                if (btnData.type == ButtonType.Both || btnData.type == ButtonType.Key)
                {
                    // Generic joystick button codes are rewritten to this slot's numbered
                    // joystick, p + 1.
                    if (Input.GetKey(ConvertKeyCode(btnData.key, p + 1)))
                        return true;
                }
                else if(btnData.type == ButtonType.Axis)
                {
                    string axisName = InputDefine.GetAxisName(btnData.axisNumber, p + 1);
                    // Reads the state Update keeps for this axis and direction, under the key
                    // ResetGamepadData built it with.
                    if (m_PureAxisData[axisName + btnData.isReverse.ToString()].IsPress())
                        return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Same slot walk as GetKey, but true only in the frame the key or axis state goes down.
        /// </summary>
        public static bool GetKeyDown(EasyKeyCode key, EPlayer player = EPlayer.Anyone)
        {
            if ((int)key < 5000)
                return Input.GetKeyDown((KeyCode)key);

            MakeSure();

            for (int p = 0; p < m_AllConverters.Length; p++)
            {
                if (player != EPlayer.Anyone && p != (int)player) continue;
                if (m_AllConverters[p] == null) continue;


                ButtonData btnData = m_AllConverters[p].Convert(key);
                if (btnData.type == ButtonType.Both || btnData.type == ButtonType.Key)
                {
                    if (Input.GetKeyDown(ConvertKeyCode(btnData.key, p + 1)))
                        return true;
                }
                else if (btnData.type == ButtonType.Axis)
                {
                    string axisName = InputDefine.GetAxisName(btnData.axisNumber, p + 1);
                    if (m_PureAxisData[axisName + btnData.isReverse.ToString()].IsPressDown())
                        return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Same slot walk as GetKey, but true only in the frame the key or axis state is released.
        /// </summary>
        public static bool GetKeyUp(EasyKeyCode key, EPlayer player = EPlayer.Anyone)
        {
            if ((int)key < 5000)
                return Input.GetKeyUp((KeyCode)key);

            MakeSure();

            for (int p = 0; p < m_AllConverters.Length; p++)
            {
                if (player != EPlayer.Anyone && p != (int)player) continue;
                if (m_AllConverters[p] == null) continue;


                ButtonData btnData = m_AllConverters[p].Convert(key);
                if (btnData.type == ButtonType.Both || btnData.type == ButtonType.Key)
                {
                    if (Input.GetKeyUp(ConvertKeyCode(btnData.key, p + 1)))
                        return true;
                }
                else if (btnData.type == ButtonType.Axis)
                {
                    string axisName = InputDefine.GetAxisName(btnData.axisNumber, p + 1);
                    if (m_PureAxisData[axisName + btnData.isReverse.ToString()].IsPressUp())
                        return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Gives a value from 0 up for a key or one direction of an axis, keeping the largest over
        /// the selected players. Codes below 5000 and Key mappings give 1 when held, else 0.
        /// </summary>
        public static float GetAxis(EasyKeyCode key, EPlayer player = EPlayer.Anyone)
        {
            if ((int)key < 5000)
                return (Input.GetKey((KeyCode)key)) ? 1.0f : 0.0f;

            MakeSure();
            
            float value = 0.0f;
            for (int p = 0; p < m_AllConverters.Length; p++)
            {
                if (player != EPlayer.Anyone && p != (int)player) continue;
                if (m_AllConverters[p] == null) continue;
                

                ButtonData btnData = m_AllConverters[p].Convert(key);
                if (btnData.type == ButtonType.Key)
                {
                    if (Input.GetKey(ConvertKeyCode(btnData.key, p + 1)))
                        value = 1.0f;
                }
                else if (btnData.type == ButtonType.Both || btnData.type == ButtonType.Axis)
                {
                    // Only deflection on the mapped side counts, as distance from the resting
                    // value divided by range: normal 0, range 1, reading -0.6 on a reversed
                    // mapping gives 0.6, while 0.3 adds nothing.
                    if (btnData.isReverse == true)
                    {
                        float axis = Input.GetAxis(InputDefine.GetAxisName(btnData.axisNumber, p + 1));
                        if (axis < btnData.normalValue)
                        {
                            float axisValue = Mathf.Abs(axis - btnData.normalValue) / btnData.range;
                            if (axisValue > value)
                                value = axisValue;
                        }
                    }
                    else
                    {
                        float axis = Input.GetAxis(InputDefine.GetAxisName(btnData.axisNumber, p + 1));
                        if (axis > btnData.normalValue)
                        {
                            float axisValue = Mathf.Abs(axis - btnData.normalValue) / btnData.range;
                            if (axisValue > value)
                                value = axisValue;
                        }
                    }
                }
            }

            return value;
        }
        /// <summary>
        /// Same as the EasyKeyCode GetAxis, but reads Input.GetAxisRaw, so Unity's smoothing is not
        /// applied.
        /// </summary>
        public static float GetAxisRaw(EasyKeyCode key, EPlayer player = EPlayer.Anyone)
        {
            if ((int)key < 5000)
                return (Input.GetKey((KeyCode)key)) ? 1.0f : 0.0f;

            MakeSure();
            
            float value = 0.0f;
            for (int p = 0; p < m_AllConverters.Length; p++)
            {
                if (player != EPlayer.Anyone && p != (int)player) continue;
                if (m_AllConverters[p] == null) continue;
                

                ButtonData btnData = m_AllConverters[p].Convert(key);
                if (btnData.type == ButtonType.Key)
                {
                    if (Input.GetKey(ConvertKeyCode(btnData.key, p + 1)))
                        value = 1.0f;
                }
                else if (btnData.type == ButtonType.Both  || btnData.type == ButtonType.Axis)
                {
                    if (btnData.isReverse == true)
                    {
                        float axis = Input.GetAxisRaw(InputDefine.GetAxisName(btnData.axisNumber, p + 1));
                        if (axis < btnData.normalValue)
                        {
                            float axisValue = Mathf.Abs(axis - btnData.normalValue) / btnData.range;
                            if (axisValue > value)
                                value = axisValue;
                        }
                    }
                    else
                    {
                        float axis = Input.GetAxisRaw(InputDefine.GetAxisName(btnData.axisNumber, p + 1));
                        if (axis > btnData.normalValue)
                        {
                            float axisValue = Mathf.Abs(axis - btnData.normalValue) / btnData.range;
                            if (axisValue > value)
                                value = axisValue;
                        }
                    }
                }
            }

            return value;
        }
        /// <summary>
        /// Gives a signed value: among the selected players the reading with the largest magnitude
        /// wins, negated when its mapping is reversed. Example: readings 0.3 and -0.8 give -0.8, or
        /// 0.8 if reversed.
        /// </summary>
        public static float GetAxis(EasyAxis axis, EPlayer player = EPlayer.Anyone)
        {
            MakeSure();
            
            float value = 0.0f;
            for (int p = 0; p < m_AllConverters.Length; p++)
            {
                if (player != EPlayer.Anyone && p != (int)player) continue;
                if (m_AllConverters[p] == null) continue;
                

                ButtonData btnData = m_AllConverters[p].Convert((EasyKeyCode)axis);
                if (btnData.type == ButtonType.Both || btnData.type == ButtonType.Axis)
                {
                    float axisValue = Input.GetAxis(InputDefine.GetAxisName(btnData.axisNumber, p + 1));
                    if (Mathf.Abs(axisValue) > Mathf.Abs(value))
                        value = (btnData.isReverse) ? -axisValue : axisValue;
                }
            }

            return value;
        }
        /// <summary>
        /// Raw counterpart of the EasyAxis GetAxis, with the same largest-magnitude rule.
        /// </summary>
        public static float GetAxisRaw(EasyAxis axis, EPlayer player = EPlayer.Anyone)
        {
            MakeSure();
            
            float value = 0.0f;
            for (int p = 0; p < m_AllConverters.Length; p++)
            {
                if (player != EPlayer.Anyone && p != (int)player) continue;
                if (m_AllConverters[p] == null) continue;
                

                ButtonData btnData = m_AllConverters[p].Convert((EasyKeyCode)axis);
                if (btnData.type == ButtonType.Both || btnData.type == ButtonType.Axis)
                {
                    float axisValue = Input.GetAxisRaw(InputDefine.GetAxisName(btnData.axisNumber, p + 1));
                    if (Mathf.Abs(axisValue) > Mathf.Abs(value))
                        value = (btnData.isReverse) ? -axisValue : axisValue;
                }
            }

            return value;
        }

        /// <summary>
        /// Builds a vector from two axes: x from the EasyAxis with the quadrant's own value, y from
        /// the one three above it, so quadrant value q reads axes q and q + 3.
        /// </summary>
        public static Vector2 GetQuadrant(EasyQuadrant quadrant, EPlayer player = EPlayer.Anyone)
        {
            MakeSure();
            
            return new Vector2(EasyInput.GetAxis((EasyAxis)quadrant, player), EasyInput.GetAxis((EasyAxis)((int)quadrant + 3), player));
        }
        /// <summary>
        /// Raw counterpart of GetQuadrant, pairing the same two axes.
        /// </summary>
        public static Vector2 GetQuadrantRaw(EasyQuadrant quadrant, EPlayer player = EPlayer.Anyone)
        {
            MakeSure();
            
            return new Vector2(EasyInput.GetAxisRaw((EasyAxis)quadrant, player), EasyInput.GetAxisRaw((EasyAxis)((int)quadrant + 3), player));
        }

        /// <summary>
        /// Operating system and device model joined by a comma; set each time the gamepad data is
        /// rebuilt.
        /// </summary>
        public static string platform = null;
        /// <summary>
        /// Creates the singleton first so Update runs, then rebuilds all gamepad data when the
        /// converters no longer fit the joysticks. m_IsInitialized is cleared before the rebuild so
        /// Update skips the tables while they are replaced.
        /// </summary>
        static private void MakeSure()
        {
            MakeSureInstance();

            if (!Anastomosis())
            {
                m_IsInitialized = false;
                Instantiate();
            }
        }
        /// <summary>
        /// True when the converter array still fits the joystick list: same length, and each
        /// non-empty name has a converter that accepts it. Empty names are skipped whatever their
        /// slot holds; before the first build the array is null and this returns false.
        /// </summary>
        static private bool Anastomosis()
        {
            if (m_AllConverters == null)
                return false;

            string[] names = Input.GetJoystickNames();
            if (m_AllConverters.Length != names.Length) return false;
            
            for (int p = 0; p < m_AllConverters.Length; p++)
            {
                if (string.IsNullOrEmpty(names[p])) continue;

                if (m_AllConverters[p] == null)
                    return false;

                if (m_AllConverters[p].AccordGamepadName(names[p]) == false)
                    return false;
            }

            return true;
        }
        /// <summary>
        /// Rebuilds the tables and only then sets the flag that lets Update start refreshing axis
        /// states.
        /// </summary>
        static private void Instantiate()
        {
            // 获取平台名称
            EasyInput.platform = SystemInfo.operatingSystem + ", " + SystemInfo.deviceModel;

            // 重置轴数据
            ResetGamepadData();

            m_IsInitialized = true;
        }
        
        /// <summary>
        /// Replaces both tables from the current joystick list, giving each slot the converter
        /// chosen for its name, or null. Each code from 5000 up that a converter maps to an axis
        /// yields one AxisState per axis name and direction; codes sharing both share one entry,
        /// set up by the first.
        /// </summary>
        static private void ResetGamepadData()
        {
            string[] names = Input.GetJoystickNames();
            m_AllConverters = new IGamepadConverter[names.Length];
            m_PureAxisData = new Dictionary<string, AxisState>();

            int enumCount = System.Enum.GetNames(typeof(EasyKeyCode)).Length;
            for (int p = 0; p < names.Length; p++)
            {
                m_AllConverters[p] = IGamepadConverter.GetConverter(names[p]);
                if (m_AllConverters[p] == null)
                    continue;

                for (int t = 0; t < enumCount; t++)
                {
                    ButtonData btnData = m_AllConverters[p].Convert((EasyKeyCode)(t + 5000));
                    if (btnData.type == ButtonType.Axis)
                    {
                        string axisName = InputDefine.GetAxisName(btnData.axisNumber, p + 1);
                        string name = axisName + btnData.isReverse.ToString();
                        if (m_PureAxisData.ContainsKey(name) == false)
                        {
                            AxisState _axisState = new AxisState();
                            _axisState.normal = btnData.normalValue;
                            _axisState.value = Input.GetAxis(axisName);
                            _axisState.axisName = axisName;

                            // Starts as pressed if the stick is already past the dead zone in
                            // its direction, with prevState equal, so both frames agree.
                            if (btnData.isReverse == true)
                            {
                                _axisState.currState = _axisState.value < btnData.normalValue - DEVIATION;
                            }
                            else
                            {
                                _axisState.currState = _axisState.value > btnData.normalValue + DEVIATION;
                            }
                            _axisState.prevState = _axisState.currState;
                            _axisState.isReverse = btnData.isReverse;

                            m_PureAxisData.Add(name, _axisState);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Rewrites a generic joystick button to the numbered joystick: JoystickButton3 with player
        /// 2 becomes Joystick2Button3. Codes whose name does not reduce to a number, such as
        /// keyboard keys or already numbered buttons, come back unchanged.
        /// </summary>
        static private KeyCode ConvertKeyCode(KeyCode key, int player)
        {
            int easyJoy = 0;
            if (int.TryParse(key.ToString().Replace("JoystickButton", string.Empty), out easyJoy))
            {
                return (KeyCode)System.Enum.Parse(typeof(KeyCode), "Joystick" + player + "Button" + easyJoy);
            }

            return key;
        }
    }
}
