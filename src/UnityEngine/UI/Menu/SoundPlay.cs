/*
 * Plays sounds for a menu's clicks and option changes through an AudioSource on the target menu,
 * adding one if none exists. A click uses that key's clip from allCustomKeyAudioPairs when the key
 * is listed, and otherwise the general click clip. A change uses either one shared clip or a clip
 * chosen by direction. Each sound plays as a one-shot at the set volume and pitch, and a null clip
 * plays nothing. The key table is built in Initialize, so edits to the list take effect only when
 * Initialize runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI.Menu
{
    public class SoundPlay : IListener
    {
        [SerializeField]
        private AudioClip m_ClipOnClick;


        [SerializeField]
        private EPlayType m_OnChangePlayType;
        [SerializeField]
        private AudioClip m_ClipOnChange;
        /// <summary>
        /// Indexed in Advanced mode by the numeric value of EDirection; four entries by default.
        /// </summary>
        [SerializeField]
        private AudioClip[] m_ClipsOnChange = new AudioClip[4];
        [SerializeField]
        private float m_Volume = 1;
        [SerializeField]
        [Range(-3, 3)]
        private float m_Pitch = 1;


        public List<KeyAudioPair> allCustomKeyAudioPairs = new List<KeyAudioPair>();
        private Dictionary<EasyKeyCode, AudioClip> m_AllCustomKeyAudioPairsDictionary;

        private AudioSource m_AudioPlayer;

        public AudioClip clipOnClick
        {
            set { m_ClipOnClick = value; }
            get { return m_ClipOnClick; }
        }

        public EPlayType onChangePlayType
        {
            set { m_OnChangePlayType = value; }
            get { return m_OnChangePlayType; }
        }
        public AudioClip clipOnChange
        {
            set { m_ClipOnChange = value; }
            get { return m_ClipOnChange; }
        }
        public AudioClip[] clipsOnChange
        {
            set { m_ClipsOnChange = value; }
            get { return m_ClipsOnChange; }
        }
        public float volume
        {
            set { m_Volume = value; }
            get { return m_Volume; }
        }
        public float pitch
        {
            set { m_Pitch = value; }
            get { return m_Pitch; }
        }


        protected override void Instantiate()
        {
            base.Instantiate();
            // Without a target menu, no AudioSource is found or added.
            if (targetMenu == null)
                return;
            m_AudioPlayer = targetMenu.GetComponent<AudioSource>();
            if (m_AudioPlayer == null)
                m_AudioPlayer = targetMenu.gameObject.AddComponent<AudioSource>();
        }

        protected override void Initialize()
        {
            base.Initialize();
            m_AllCustomKeyAudioPairsDictionary = new Dictionary<EasyKeyCode, AudioClip>();
            if (allCustomKeyAudioPairs != null)
            {
                for (int i = 0; i < allCustomKeyAudioPairs.Count; i++)
                {
                    // A key listed twice keeps its last clip, e.g. [Space→a, Space→b] maps Space
                    // to b.
                    if (m_AllCustomKeyAudioPairsDictionary.ContainsKey(allCustomKeyAudioPairs[i].key))
                    {
                        m_AllCustomKeyAudioPairsDictionary[allCustomKeyAudioPairs[i].key] = allCustomKeyAudioPairs[i].audio;
                    }
                    else
                    {
                        m_AllCustomKeyAudioPairsDictionary.Add(allCustomKeyAudioPairs[i].key, allCustomKeyAudioPairs[i].audio);
                    }
                }
            }
        }

        protected override void OnClickCell(int index, EasyKeyCode key, int parameter)
        {
            base.OnClickCell(index, key, parameter);

            AudioClip _audio = null;
            // A listed key wins over m_ClipOnClick even when its clip is null, in which case
            // nothing plays.
            if (m_AllCustomKeyAudioPairsDictionary.ContainsKey(key))
            {
                _audio = m_AllCustomKeyAudioPairsDictionary[key];
            }
            else
            {
                _audio = m_ClipOnClick;
            }
            if (_audio == null)
                return;
            
            // Pitch is set on the source before each sound; volume is passed as the one-shot's
            // scale.
            m_AudioPlayer.pitch = m_Pitch;
            m_AudioPlayer.PlayOneShot(_audio, m_Volume);
        }

        protected override void OnChange(int index, EDirection direction, EChangeResult result)
        {
            base.OnChange(index, direction, result);
            AudioClip _audio = null;
            switch (m_OnChangePlayType)
            {
                case EPlayType.Unified:
                    _audio = m_ClipOnChange;
                    break;
                case EPlayType.Advanced:
                    // The direction's numeric value is used as the array index.
                    _audio = m_ClipsOnChange[(int)direction];
                    break;
                // Any other play type leaves the clip null, so no sound plays.
                default:
                    break;
            }
            
            if (_audio == null)
                return;

            m_AudioPlayer.pitch = m_Pitch;
            m_AudioPlayer.PlayOneShot(_audio, m_Volume);
        }

        public enum EPlayType
        {
            Unified,
            Advanced
        }

        /// <summary>
        /// One inspector-editable entry of the per-key click table.
        /// </summary>
        [System.Serializable]
        public class KeyAudioPair
        {
            public EasyKeyCode key;
            public AudioClip audio;
        }
    }
}
