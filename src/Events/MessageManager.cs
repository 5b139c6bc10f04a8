/*
 * Routes named events to callbacks through a dictionary that maps an event name to a list of
 * delegates. Adding a listener combines it into the list entry whose delegate type matches
 * exactly, so each event holds one multicast delegate per callback signature. Removal is deferred
 * through WaitFrame, about 0.017 seconds; it then strips the callback and drops entries that
 * became null. Broadcast walks the list and invokes each delegate by reflection. It passes the
 * argument array whole to the params form and matches typed forms against the runtime types of the
 * arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Commons;

namespace Events
{
    public class MessageManager : MonoSingleton<MessageManager>
    {
        /// <summary>
        /// This untyped form receives all broadcast arguments together as one array.
        /// </summary>
        public delegate void Callback(params object[] objs);

        public delegate void Callback<in T>(T arg1);

        public delegate void Callback<in T, in TU>(T arg1, TU arg2);

        public delegate void Callback<in T, in TU, in TV>(T arg1, TU arg2, TV arg3);

        /// <summary>
        /// 事件字典
        /// </summary>
        public readonly Dictionary<String, List<Delegate>> eventDic = new Dictionary<String, List<Delegate>>();

        #region 增
        /// <summary>
        /// Adding the same callback twice combines it twice, so it runs twice per broadcast until
        /// it has been removed once for each add.
        /// </summary>
        public void AddListener(string eventName, Callback callback)
        {
            if (!eventDic.ContainsKey(eventName))
            {
                eventDic.Add(eventName, new List<Delegate>());
            }

            // Matching is on the exact delegate type. Callback<int> and Callback<string> get
            // separate entries, while two Callback<int> handlers share one combined delegate.
            int index = eventDic[eventName].FindIndex(item => (item != null && item.GetType() == callback.GetType()));
            if (index == -1)
            {
                eventDic[eventName].Add(callback);
            }
            else
            {
                // Delegate.Combine returns a new delegate, so the list slot must be reassigned.
                eventDic[eventName][index] = (Callback)Delegate.Combine(eventDic[eventName][index], callback);
            }
        }

        public void AddListener<T>(string eventName, Callback<T> callback)
        {
            if (!eventDic.ContainsKey(eventName))
            {
                eventDic.Add(eventName, new List<Delegate>());
            }

            int index = eventDic[eventName].FindIndex(item => (item != null && item.GetType() == callback.GetType()));
            if (index == -1)
            {
                eventDic[eventName].Add(callback);
            }
            else
            {
                eventDic[eventName][index] =
                    (Callback<T>)Delegate.Combine(eventDic[eventName][index], callback);
            }
        }

        public void AddListener<T, TU>(string eventName, Callback<T, TU> callback)
        {
            if (!eventDic.ContainsKey(eventName))
            {
                eventDic.Add(eventName, new List<Delegate>());
            }

            int index = eventDic[eventName].FindIndex(item => (item != null && item.GetType() == callback.GetType()));
            if (index == -1)
            {
                eventDic[eventName].Add(callback);
            }
            else
            {
                eventDic[eventName][index] =
                    (Callback<T, TU>)Delegate.Combine(eventDic[eventName][index], callback);
            }
        }

        public void AddListener<T, TU, TV>(string eventName, Callback<T, TU, TV> callback)
        {
            if (!eventDic.ContainsKey(eventName))
            {
                eventDic.Add(eventName, new List<Delegate>());
            }

            int index = eventDic[eventName].FindIndex(item => (item != null && item.GetType() == callback.GetType()));
            if (index == -1)
            {
                eventDic[eventName].Add(callback);
            }
            else
            {
                eventDic[eventName][index] =
                    (Callback<T, TU, TV>)Delegate.Combine(eventDic[eventName][index], callback);
            }
        }

        #endregion

        #region 删

        /// <summary>
        /// The callback stays registered, and keeps receiving broadcasts, until the deferred step
        /// runs as a coroutine on this component about 0.017 seconds later.
        /// </summary>
        public void RemoveListener(string eventName, Callback callback)
        {
            // A missing event name gets an empty list, so the deferred lambda can index the
            // dictionary without a key lookup failure.
            if (!eventDic.ContainsKey(eventName))
            {
                eventDic.Add(eventName, new List<Delegate>());
            }

            // The index is looked up when the removal runs, as an earlier removal may have
            // pruned the list since.
            this.WaitFrame(() =>
            {
                int eventIndex = eventDic[eventName].FindIndex(item => (item != null && item.GetType() == callback.GetType()));
                if (eventIndex != -1)
                {
                    // Delegate.Remove drops the last matching occurrence in the invocation list.
                    // Removing the only handler yields null.
                    eventDic[eventName][eventIndex] =
                        (Callback)Delegate.Remove(eventDic[eventName][eventIndex], callback);
                }

                // Pruning null slots keeps the list from collecting empty entries; the lookups
                // above already skip nulls.
                eventDic[eventName].RemoveAll((item) => item == null);
            });
        }

        /// <summary>
        /// This overload and the two after it use the same deferred removal as the untyped one,
        /// keyed by their closed generic delegate type.
        /// </summary>
        public void RemoveListener<T>(string eventName, Callback<T> callback)
        {
            if (!eventDic.ContainsKey(eventName))
            {
                eventDic.Add(eventName, new List<Delegate>());
            }

            this.WaitFrame(() =>
            {
                int eventIndex = eventDic[eventName].FindIndex(item => (item != null && item.GetType() == callback.GetType()));
                if (eventIndex != -1)
                {
                    eventDic[eventName][eventIndex] =
                        (Callback<T>)Delegate.Remove(eventDic[eventName][eventIndex], callback);
                }

                eventDic[eventName].RemoveAll((item) => item == null);
            });
        }

        public void RemoveListener<T, TU>(string eventName, Callback<T, TU> callback)
        {
            if (!eventDic.ContainsKey(eventName))
            {
                eventDic.Add(eventName, new List<Delegate>());
            }

            this.WaitFrame(() =>
            {
                int eventIndex = eventDic[eventName].FindIndex(item => (item != null && item.GetType() == callback.GetType()));
                if (eventIndex != -1)
                {
                    eventDic[eventName][eventIndex] =
                        (Callback<T, TU>)Delegate.Remove(eventDic[eventName][eventIndex], callback);
                }

                eventDic[eventName].RemoveAll((item) => item == null);
            });
        }

        public void RemoveListener<T, TU, TV>(string eventName, Callback<T, TU, TV> callback)
        {
            if (!eventDic.ContainsKey(eventName))
            {
                eventDic.Add(eventName, new List<Delegate>());
            }

            this.WaitFrame(() =>
            {
                int eventIndex = eventDic[eventName].FindIndex(item => (item != null && item.GetType() == callback.GetType()));
                if (eventIndex != -1)
                {
                    eventDic[eventName][eventIndex] =
                        (Callback<T, TU, TV>)Delegate.Remove(eventDic[eventName][eventIndex], callback);
                }

                eventDic[eventName].RemoveAll((item) => item == null);
            });
        }

        #endregion

        #region 播

        /// <summary>
        /// Does nothing for an unknown event name. A delegate whose parameters do not match is
        /// skipped without any error.
        /// </summary>
        public void Broadcast(string eventName, params object[] args)
        {
            if (!eventDic.ContainsKey(eventName))
            {
                return;
            }

            // A copy is enumerated, so a listener may add listeners to this event.
            foreach (Delegate d in eventDic[eventName].ToArray())
            {
                var tempMethodInfo = d.GetMethodInfo();
                var isRight = false;
                var tempParmInfo = tempMethodInfo.GetParameters();
                object[] vars = null;
                // The params form is recognised by its single object[] parameter and receives the
                // whole args array as its one argument, so Broadcast("e", 1, "a") hands it {1,
                // "a"}.
                if (tempParmInfo.Length == 1 && tempParmInfo[0].ParameterType == typeof(Object[]))
                {
                    isRight = true;
                    vars = new object[] { args };
                }
                else
                {
                    // Typed callbacks are invoked only when each parameter type exactly equals the
                    // runtime type of the argument at the same position. A derived type, a null or
                    // a missing argument does not count as a match.
                    isRight =
                        !tempParmInfo.Where((t, i) => i >= args.Length || t.ParameterType != args[i]?.GetType()).Any();
                    if (isRight)
                    {
                        // Only the first tempParmInfo.Length arguments are copied, so extra
                        // arguments are dropped: Broadcast("e", 5, "a") calls a Callback<int> with
                        // 5.
                        if ((tempParmInfo.Length > 0))
                        {
                            vars = new object[tempParmInfo.Length];
                            Array.Copy(args, vars, tempParmInfo.Length);
                        }
                    }
                }

                if (isRight)
                {
                    // DynamicInvoke on a combined delegate calls each handler in the order they
                    // were added. An exception from a handler comes out of Broadcast wrapped in
                    // TargetInvocationException and ends the loop.
                    d.DynamicInvoke(vars);
                }
            }
        }

        #endregion
    }
}
