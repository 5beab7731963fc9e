/*
 * Base for page fade effects: it keeps a queue of finish callbacks and leaves the actual fade to a
 * subclass. FadeIn and FadeOut first flush the callbacks queued for the opposite direction,
 * calling them at once. They then queue their own callback and start the subclass fade. The
 * subclass calls OnFinished when its fade ends, and that runs all queued callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI.Menu
{
    public abstract class IFade : MonoBehaviour
    {
        private Queue<Callback> m_AllCallBacks = new Queue<Callback>();

        public void FadeIn(UnityAction<NavigationInfor> onFinished, NavigationInfor data)
        {
            // A fade in that starts before a pending fade out has ended calls the fade-out
            // callbacks now, so they do not wait for the wrong fade.
            m_AllCallBacks = ClearCallBacks(true);
            m_AllCallBacks.Enqueue(new Callback(onFinished, data, true));
            ExecuteFadeIn();
        }

        public void FadeOut(UnityAction<NavigationInfor> onFinished, NavigationInfor data)
        {
            m_AllCallBacks = ClearCallBacks(false);
            m_AllCallBacks.Enqueue(new Callback(onFinished, data, false));
            ExecuteFadeOut();
        }

        private Queue<Callback> ClearCallBacks(bool fadeIn)
        {
            // Walks a copy backwards so that RemoveAt leaves lower indices valid. E.g. the queue
            // [in A, out B, in C] flushed for a fade out calls C, then A, and keeps [out B].
            List<Callback> callbacks = new List<Callback>(m_AllCallBacks);
            for (int i = callbacks.Count - 1; i >= 0; i--)
            {
                if (callbacks[i].fadeIn != fadeIn)
                {
                    if (callbacks[i].onFinished != null)
                        callbacks[i].onFinished(callbacks[i].nextData);
                    callbacks.RemoveAt(i);
                }
            }
            return new Queue<Callback>(callbacks);
        }
        protected void OnFinished()
        {
            // Drains every queued callback in order, including ones left over from earlier fades
            // in the same direction. The queue is taken first, so a fade started by a callback
            // queues its own callback for its own end.
            Queue<Callback> callbacks = m_AllCallBacks;
            m_AllCallBacks = new Queue<Callback>();
            while (callbacks.Count > 0)
            {
                Callback callback = callbacks.Dequeue();
                if (callback.onFinished != null)
                    callback.onFinished(callback.nextData);
            }
        }

        protected abstract void ExecuteFadeIn();
        protected abstract void ExecuteFadeOut();

        /// <summary>
        /// One queued finish callback: the direction it was queued for and the data it is called
        /// with.
        /// </summary>
        private struct Callback
        {
            public bool fadeIn;
            public UnityAction<NavigationInfor> onFinished;
            public NavigationInfor nextData;

            public Callback(UnityAction<NavigationInfor> onFinished, NavigationInfor nextData, bool fadeIn)
            {
                this.fadeIn = fadeIn;
                this.onFinished = onFinished;
                this.nextData = nextData;
            }
        }
    }
}
