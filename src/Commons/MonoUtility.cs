/*
 * Adds extension methods that run an Action on a MonoBehaviour after a delay, optionally repeated,
 * by starting a coroutine on that behaviour. Each call is recorded in a shared static list keyed
 * by behaviour and action, and the cancel and query methods search that list. The coroutine
 * removes its own entry when it ends. Invoke and IsInvoking also drop entries whose behaviour is
 * destroyed or inactive. WaitFrame converts a frame count into seconds and goes through the same
 * path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Commons
{
    public static class MonoUtility
    {
        /// <summary>
        /// Tracks pending delayed calls so that CancelInvoke and IsInvoking can find them. Entries
        /// are removed once their coroutine finishes, or once their behaviour is destroyed or
        /// inactive, which stops the coroutine.
        /// </summary>
        private static readonly List<InvokeInfo> sInfos = new List<InvokeInfo>();

        /// <summary>
        /// 延迟并可重复执行(每次执行之间都走相同的时间)
        /// </summary>
        public static void Invoke(this MonoBehaviour behaviour, Action action, float time, int repeat = 1)
        {
            // Pruning here keeps the list from growing with entries whose coroutines Unity has
            // already stopped.
            sInfos.RemoveAll((item) => item.behaviour == null || !item.behaviour.gameObject.activeInHierarchy);
            var info = new InvokeInfo() { behaviour = behaviour, action = action };
            // The entry is added before the coroutine starts. With a delay of zero or less,
            // DelayInvoke runs the action and removes this entry inside StartCoroutine, before
            // StartCoroutine returns.
            sInfos.Add(info);
            info.coroutine = behaviour.StartCoroutine(DelayInvoke(info, action, time, repeat));
        }

        /// <summary>
        /// Stops and removes each pending entry whose behaviour and action both match. The Action
        /// is compared with delegate equality, so the caller must pass the same delegate, or one
        /// with the same target and method, as was given to Invoke.
        /// </summary>
        public static void CancelInvoke(this MonoBehaviour behaviour, Action action)
        {
            // Iterates backwards so RemoveAt does not shift entries that are still to be checked.
            for (int i = sInfos.Count - 1; i >= 0; i--)
            {
                if (sInfos[i].behaviour != behaviour || sInfos[i].action != action)
                {
                    continue;
                }

                behaviour.StopCoroutine(sInfos[i].coroutine);
                sInfos.RemoveAt(i);
            }
        }

        public static bool IsInvoking(this MonoBehaviour behaviour, Action action)
        {
            sInfos.RemoveAll((item) => item.behaviour == null || !item.behaviour.gameObject.activeInHierarchy);
            return sInfos.Find((item) => item.behaviour == behaviour && item.action == action) != null;
        }

        /// <summary>
        /// A time of zero or less runs the action once at once, whatever repeat is. Otherwise, with
        /// repeat = 3 and time = 2, the action runs at 2, 4 and 6 seconds. A repeat of zero or less
        /// runs nothing and only removes the entry.
        /// </summary>
        private static IEnumerator DelayInvoke(InvokeInfo invokeInfo, Action action, float time, int repeat = 1)
        {
            if (time <= 0)
            {
                action?.Invoke();
                sInfos.Remove(invokeInfo);
                yield break;
            }

            while (repeat > 0)
            {
                repeat--;
                yield return new WaitForSeconds(time);
                action?.Invoke();
            }

            sInfos.Remove(invokeInfo);
        }

        private class InvokeInfo
        {
            public MonoBehaviour behaviour;
            public Action action;
            public Coroutine coroutine;
        }

        /// <summary>
        /// 等待指定帧后执行(每帧约17ms)
        /// </summary>
        public static void WaitFrame(this MonoBehaviour behaviour, Action action, int frame = 1)
        {
            // Each frame counts as 0.017 seconds, so frame = 3 waits 0.051 seconds of scaled time
            // rather than counting real frames.
            behaviour.Invoke(action, frame * (0.017f));
        }
    }
}
