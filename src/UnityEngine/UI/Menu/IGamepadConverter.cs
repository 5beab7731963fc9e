/*
 * Base for per-controller button tables and the factory that picks one at runtime. GetConverter
 * instantiates each concrete subclass found by reflection and skips those whose platforms or names
 * do not match. It returns the first survivor, or otherwise wraps the name in
 * GamepadConverter_Unknown. Subclasses fill the protected arrays and button table in their
 * constructors, and Convert answers key lookups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Menu
{
    public abstract class IGamepadConverter
    {
        private static readonly ButtonData NULL_BUTTON_DATA = new ButtonData();

        protected string[] m_SupportingPlatforms;
        protected string[] m_GamepadNames;
        protected string[] m_GamepadContains;

        protected Dictionary<EasyKeyCode, ButtonData> m_ButtonDatas;

        public ButtonData Convert(EasyKeyCode key)
        {
            // A key missing from the table yields the default ButtonData held in the static field
            // rather than an exception.
            if (m_ButtonDatas.ContainsKey(key))
                return m_ButtonDatas[key];
            return NULL_BUTTON_DATA;
        }

        public bool IsSupportPlatform()
        {
            // A subclass that sets no platforms is never selected by GetConverter.
            if (m_SupportingPlatforms == null)
                return false;

            string currentPlatform = EasyInput.platform.ToUpper();

            for (int i = 0; i < m_SupportingPlatforms.Length; i++)
            {
                // Substring test on upper-cased text; for example, the entry Windows matches a
                // platform string WindowsEditor.
                if (currentPlatform.Contains(m_SupportingPlatforms[i].ToUpper()))
                    return true;
            }
            return false;
        }

        public bool AccordGamepadName(string gamepadName)
        {
            // Exact names are tried first, ignoring case; the substring list below is consulted
            // only when that fails.
            if (m_GamepadNames != null && m_GamepadNames.Contains(gamepadName, StringComparer.OrdinalIgnoreCase))
                return true;

            if (m_GamepadContains != null)
            {
                for (int i = 0; i < m_GamepadContains.Length; i++)
                {
                    if (gamepadName.ToUpper().Contains(m_GamepadContains[i].ToUpper()))
                        return true;
                }
            }
            return false;
        }

        public static IGamepadConverter GetConverter(string gamepadName)
        {
            // Every call builds fresh instances of all subclasses and the first match wins, so
            // when two converters match, the one returned follows reflection's type order.
            IGamepadConverter[] converters = GetDerivedClass<IGamepadConverter>().ToArray();
            for (int i = 0; i < converters.Length; i++)
            {
                if (false == converters[i].IsSupportPlatform())
                    continue;

                if (false == converters[i].AccordGamepadName(gamepadName))
                    continue;

                return converters[i];
            }

            GamepadConverter_Unknown unknown = new GamepadConverter_Unknown();
            unknown.SetGamePadName(gamepadName);
            return unknown;
        }

        /// <summary>
        /// 인자값 T로 입력받은 클래스의 자식클래스들을 리스트로 돌려주는 메서드
        /// 사용 예 : IEnumerable<Weapon> childs = GetDerivedClass<Weapon>();
        /// 특정 파라미터를 가진 생성자로 자식클래스를 생성하는 예 : IEnumerable<Weapon> childs = GetDerivedClass<Weapon>("20", "10");
        /// </summary>
        private static IEnumerable<T> GetDerivedClass<T>(params object[] constructorArgs)
        {
            List<T> list = new List<T>();

            IEnumerable<Type> types = AppDomain.CurrentDomain.GetAssemblies()
                            .SelectMany(o => o.GetTypes())
                            .Where(o => typeof(T).IsAssignableFrom(o));
            
            // IsClass drops interfaces, IsAbstract drops abstract bases, and IsSubclassOf drops T
            // itself.
            foreach (Type type in types.Where(o => o.IsClass && !o.IsAbstract && o.IsSubclassOf(typeof(T))))
                list.Add((T)Activator.CreateInstance(type, constructorArgs));
            
            return list;
        }
    }
}
