/*
 * A countdown component plus static coroutine helpers. Each enable restarts m_Timer from
 * timeBeforeDisable, and Update counts it down and raises onupdate every frame. Once the timer
 * drops below zero, the component disables itself and raises ontimeout. The static methods run
 * only when a caller passes them to StartCoroutine, and they stop when that caller's coroutines
 * stop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
namespace DORVONIX
{
    using System;
    public class SetTimeOut : MonoBehaviour
    {
        public float timeBeforeDisable = 1;
        public UnityEvent ontimeout;
        public UnityEvent onupdate;
        public UnityEvent onenable;
        public UnityEvent ondisable;
        public UnityEvent onAwake;

        private float m_Timer;
        private Text text;

        void Start()
        {
            // OnEnable also raises onenable and runs before Start, so the first activation raises
            // it twice.
            onenable.Invoke();
        }

        private void Awake()
        {
            onAwake.Invoke();
        }

        void OnEnable()
        {
            m_Timer = timeBeforeDisable;
            onenable.Invoke();
        }

        void OnDisable()
        {
            ondisable.Invoke();
        }

        void Update()
        {
            m_Timer -= Time.deltaTime;
            onupdate.Invoke();
            if (m_Timer < 0f)
            {
                // Disabling runs OnDisable right away, so ondisable fires before ontimeout.
                enabled = false;
                ontimeout.Invoke();
            }

        }
        public void setText(UnityEngine.UI.Text text)
        {
            this.text = text;

            if (this.text.text == "End")
            {
                return;
            }
            // Shows whole seconds left, truncated: 2.7 shows "2", and anything from -0.99 to 0.99
            // shows "0".
            text.text = ((int)m_Timer).ToString();
        }

        public static IEnumerator CallWithDelay<T>(float delay, System.Action<T> call, T parameter)
        {
            yield return new WaitForSeconds(delay);
            call(parameter);
        }

        public static IEnumerator CallWithDelay(float delay, System.Action call)
        {
            yield return new WaitForSeconds(delay);
            call();
        }

        /// <summary>
        /// Calls first, then waits, and loops until the coroutine is stopped.
        /// </summary>
        public static IEnumerator CallWithDelayEver(float delay, System.Action call)
        {
            while (true)
            {
                call();
                yield return new WaitForSeconds(delay);
            }

        }


        /// <summary>
        /// times counts down: with times 3 it waits and then calls with 3, 2 and 1, then waits one
        /// frame and runs callback; with times 0 or less it only runs callback.
        /// </summary>
        public static IEnumerator CallWithDelayTimes(float delay, int times, System.Action<int> call, System.Action callback = null)
        {
            while (times > 0)
            {
                yield return new WaitForSeconds(delay);
                call(times);
                times--;
            }
            yield return null;
            callback?.Invoke();
        }

        public static IEnumerator CallWithDelayIf(float delay, System.Func<bool> iffunc, System.Action call, System.Action callback = null)
        {
            // The condition is checked before each wait, so call runs once more after the wait
            // even if the condition turned false meanwhile.
            while (iffunc())
            {
                yield return new WaitForSeconds(delay);
                call();
            }
            yield return null;
            callback?.Invoke();
        }
    }

}
