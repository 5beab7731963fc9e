using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;

namespace UnityStandardAssets.Utility
{
    public class TimedObjectActivator : MonoBehaviour
    {
        [Serializable]
        public class Entry
        {
            public GameObject target;               // the game object to target
            public Action action;                   // the action to perform on the target
            public float delay;                     // the time to delay the action
        }


        [Serializable]
        public class Entries
        {
            public Entry[] entries;                 // An array of the entries (filled from the inspector)
        }



        public Entries entries = new Entries(); // reference to the entries

        public enum Action
        {
            // the types of action that can be performed
            Activate,
            Deactivate,
            Destroy,
            ReloadLevel,
            /// <summary>
            /// Call has no case in Awake, so entries using it do nothing.
            /// </summary>
            Call,
        }





        /// <summary>
        /// All entries are scheduled here; each delay counts from Awake, not from the previous
        /// entry.
        /// </summary>
        private void Awake()
        {
            // activate the listed items:
            foreach (var entry in entries.entries)
            {
                switch (entry.action)
                {
                    case Action.Activate:
                        StartCoroutine(Activate(entry));
                        break;

                    case Action.Deactivate:
                        StartCoroutine(Deactivate(entry));
                        break;

                    case Action.Destroy:
                        // Destroy takes the delay itself, so no coroutine is needed.
                        Destroy(entry.target, entry.delay);
                        break;

                    case Action.ReloadLevel:
                        StartCoroutine(ReloadLevel(entry));
                        break;
                }
            }
        }

        private IEnumerator Activate(Entry entry)
        {
            // coroutine to handle activation
            yield return new WaitForSeconds(entry.delay);
            // If the target is destroyed before the delay ends, this throws.
            entry.target.SetActive(true);
        }


        private IEnumerator Deactivate(Entry entry)
        {
            // coroutine to handle deactivation
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(false);

        }


        private IEnumerator ReloadLevel(Entry entry)
        {
            // coroutine to handle delayed reloading of a level
            yield return new WaitForSeconds(entry.delay);
            // Loads whichever loaded scene is at index 0, not necessarily the one holding this
            // object.
            SceneManager.LoadScene(SceneManager.GetSceneAt(0).name);
        }
    }
}
