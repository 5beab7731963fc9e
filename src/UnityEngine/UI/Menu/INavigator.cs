/*
 * Base behaviour that turns Unity's Awake into Instantiate followed by Initialize, and Update into
 * OnUpdate; each step is empty until a subclass overrides it. Unlike IMenu, Awake has no run-once
 * guard here.
 */
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI.Menu
{
    public abstract class INavigator : MonoBehaviour
    {
        private void Awake()
        {
            Instantiate();
            Initialize();
        }

        private void Update()
        {
            OnUpdate();
        }

        protected virtual void Instantiate()
        {

        }

        protected virtual void Initialize()
        {

        }
        protected virtual void OnUpdate()
        {

        }
    }
}
