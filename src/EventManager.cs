/*
 * Routes game events by key: each key holds one delegate, which AddEvent grows, DelEvent shrinks
 * and TriggerEvent calls with the given arguments. The first handler added to a key fixes that
 * key's delegate type. CheckAddDelegate and CheckDelDelegate refuse handlers of any other type and
 * log an error. Triggers match the stored delegate by exact type, so callers must pass the same
 * type arguments used when subscribing. Once every handler is removed the key keeps a null value,
 * and the next AddEvent may then set a new type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventManager : MonoSingleton<EventManager>
{
    /// <summary>
    /// Each value is either a multicast delegate of one concrete type or null once all its handlers
    /// are gone; the trigger methods treat a missing key and a null value differently.
    /// </summary>
    private readonly Dictionary<EventKey, Delegate> eventDic = new Dictionary<EventKey, Delegate>();

    /// <summary>
    /// Void handlers taking zero to three arguments; CallBack&lt;int&gt; and CallBack&lt;string&gt;
    /// are distinct runtime types, so they cannot share a key.
    /// </summary>
    public delegate void CallBack();

    public delegate void CallBack<T>(T arg0);

    public delegate void CallBack<T, U>(T arg0, U arg1);

    public delegate void CallBack<T, U, V>(T arg0, U arg1, V arg2);

    /// <summary>
    /// Handlers that return a value; when several are subscribed, invoking the multicast delegate
    /// returns the value of the last one added.
    /// </summary>
    public delegate R CallBackR<R>();

    public delegate R CallBackR<T, R>(T arg0);

    public delegate R CallBackR<T, U, R>(T arg0, U arg1);

    public delegate R CallBackR<T, U, V, R>(T arg0, U arg1, V arg2);

    public void AddEvent<R>(EventKey key, CallBackR<R> callBack)
    {
        // CheckAddDelegate first makes sure the key exists with a null value; combining null with
        // callBack yields callBack itself, so the first handler becomes the stored delegate.
        if (CheckAddDelegate(key, callBack)) eventDic[key] = (CallBackR<R>)eventDic[key] + callBack;
    }

    /// <summary>
    ///     增加一个泛型参数事件，一个返回值事件
    ///     参数泛型表示事件需要传递的参数类型，若要传递多个参数请使用包含多个参数的泛型委托。
    ///     最后一个为返回类型，所有的返回类型必须一致
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="R"></typeparam>
    public void AddEvent<T, R>(EventKey key, CallBackR<T, R> callBack)
    {
        if (CheckAddDelegate(key, callBack)) eventDic[key] = (CallBackR<T, R>)eventDic[key] + callBack;
    }

    public void AddEvent<T, U, R>(EventKey key, CallBackR<T, U, R> callBack)
    {
        if (CheckAddDelegate(key, callBack)) eventDic[key] = (CallBackR<T, U, R>)eventDic[key] + callBack;
    }

    public void AddEvent<T, U, V, R>(EventKey key, CallBackR<T, U, V, R> callBack)
    {
        if (CheckAddDelegate(key, callBack)) eventDic[key] = (CallBackR<T, U, V, R>)eventDic[key] + callBack;
    }

    public void AddEvent(EventKey key, CallBack callBack)
    {
        if (CheckAddDelegate(key, callBack)) eventDic[key] = (CallBack)eventDic[key] + callBack;
    }

    /// <summary>
    ///     增加一个泛型参数事件
    ///     参数泛型表示事件需要传递的参数类型，若要传递多个参数请使用包含多个参数的泛型委托。
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public void AddEvent<T>(EventKey key, CallBack<T> callBack)
    {
        if (CheckAddDelegate(key, callBack)) eventDic[key] = (CallBack<T>)eventDic[key] + callBack;
    }

    public void AddEvent<T, U>(EventKey key, CallBack<T, U> callBack)
    {
        if (CheckAddDelegate(key, callBack)) eventDic[key] = (CallBack<T, U>)eventDic[key] + callBack;
    }

    public void AddEvent<T, U, V>(EventKey key, CallBack<T, U, V> callBack)
    {
        if (CheckAddDelegate(key, callBack)) eventDic[key] = (CallBack<T, U, V>)eventDic[key] + callBack;
    }


    /// <summary>
    /// Each DelEvent overload removes one occurrence of the handler. Once the last one is removed,
    /// the key stays in the map with a null value. A key that holds no handler of that type is left
    /// as it is, with an error logged.
    /// </summary>
    public void DelEvent<R>(EventKey key, CallBackR<R> callBack)
    {
        if (CheckDelDelegate(key, callBack)) eventDic[key] = (CallBackR<R>)eventDic[key] - callBack;
    }

    public void DelEvent<T, R>(EventKey key, CallBackR<T, R> callBack)
    {
        if (CheckDelDelegate(key, callBack)) eventDic[key] = (CallBackR<T, R>)eventDic[key] - callBack;
    }

    public void DelEvent<T, U, R>(EventKey key, CallBackR<T, U, R> callBack)
    {
        if (CheckDelDelegate(key, callBack))
            eventDic[key] = (CallBackR<T, U, R>)eventDic[key] - callBack;
    }

    public void DelEvent<T, U, V, R>(EventKey key, CallBackR<T, U, V, R> callBack)
    {
        if (CheckDelDelegate(key, callBack))
            eventDic[key] = (CallBackR<T, U, V, R>)eventDic[key] - callBack;
    }

    public void DelEvent(EventKey key, CallBack callBack)
    {
        if (CheckDelDelegate(key, callBack)) eventDic[key] = (CallBack)eventDic[key] - callBack;
    }

    public void DelEvent<T>(EventKey key, CallBack<T> callBack)
    {
        if (CheckDelDelegate(key, callBack)) eventDic[key] = (CallBack<T>)eventDic[key] - callBack;
    }

    public void DelEvent<T, U>(EventKey key, CallBack<T, U> callBack)
    {
        if (CheckDelDelegate(key, callBack)) eventDic[key] = (CallBack<T, U>)eventDic[key] - callBack;
    }

    public void DelEvent<T, U, V>(EventKey key, CallBack<T, U, V> callBack)
    {
        if (CheckDelDelegate(key, callBack)) eventDic[key] = (CallBack<T, U, V>)eventDic[key] - callBack;
    }

    private bool CheckAddDelegate(EventKey key, Delegate callBack)
    {
        // Registering the key up front is what lets every Add method index eventDic[key] without a
        // missing-key exception.
        if (!eventDic.ContainsKey(key))
            eventDic.Add(key, null);
        var value = eventDic[key];
        // A null value accepts a handler of any type, so after all handlers are removed a key can
        // be reused with a different signature.
        if (value != null)
            if (value.GetType() != callBack.GetType())
            {
                Debug.LogError("callBack type is error: type must" + value.GetType());
                return false;
            }

        return true;
    }

    /// <summary>
    /// Unlike the add check, this one never creates a key: removing from an unknown or emptied key
    /// only logs an error.
    /// </summary>
    private bool CheckDelDelegate(EventKey key, Delegate callBack)
    {
        if (!eventDic.ContainsKey(key))
        {
            Debug.LogError("not find this type:" + key);
            return false;
        }

        var event1Delegate = eventDic[key];
        if (event1Delegate == null)
        {
            Debug.LogError("this event list is null:" + key);
            return false;
        }

        // The comparison is by exact type, so a CallBack<int> handler cannot be removed from a key
        // holding CallBack<long>, even though both take one argument.
        if (event1Delegate.GetType() != callBack.GetType())
        {
            Debug.LogError("callBack type is error: type must" + event1Delegate.GetType());
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns default(R) silently when the key was never registered; it logs and returns default
    /// when the key holds null or another delegate type.
    /// </summary>
    public R TriggerEvent<R>(EventKey key)
    {
        if (eventDic.TryGetValue(key, out var del))
        {
            // For a key whose handlers return 1 and then 2 in subscription order, this returns 2.
            if (del is CallBackR<R> event1Delegate) return event1Delegate();
            Debug.LogError("this event list is null:" + key);
        }

        return default;
    }

    /// <summary>
    /// The one-, two- and three-argument overloads below follow the same lookup and fallback rules
    /// as the zero-argument version.
    /// </summary>
    public R TriggerEvent<T, R>(EventKey key, T arg0)
    {
        if (eventDic.TryGetValue(key, out var del))
        {
            if (del is CallBackR<T, R> event1Delegate) return event1Delegate(arg0);
            Debug.LogError("this event list is null:" + key);
        }

        return default;
    }

    public R TriggerEvent<T, U, R>(EventKey key, T arg0, U arg1)
    {
        if (eventDic.TryGetValue(key, out var del))
        {
            if (del is CallBackR<T, U, R> event1Delegate) return event1Delegate(arg0, arg1);
            Debug.LogError("this event list is null:" + key);
        }

        return default;
    }

    public R TriggerEvent<T, U, V, R>(EventKey key, T arg0, U arg1, V arg2)
    {
        if (eventDic.TryGetValue(key, out var del))
        {
            if (del is CallBackR<T, U, V, R> event1Delegate) return event1Delegate(arg0, arg1, arg2);
            Debug.LogError("this event list is null:" + key);
        }

        return default;
    }

    /// <summary>
    /// A missing key is ignored without a log, but a key emptied by DelEvent reaches the else
    /// branch, since as yields null for both a null value and a wrong type.
    /// </summary>
    public void TriggerEvent(EventKey key)
    {
        Delegate del;
        if (eventDic.TryGetValue(key, out del))
        {
            var callback = del as CallBack;
            if (callback != null)
                callback();
            else
                Debug.LogError("this event list is null:" + key);
        }
    }

    /// <summary>
    /// T must equal the T given to AddEvent&lt;T&gt;; TriggerEvent(key, 5) infers int and will not
    /// reach a handler registered as CallBack&lt;float&gt;.
    /// </summary>
    public void TriggerEvent<T>(EventKey key, T arg0)
    {
        Delegate del;
        if (eventDic.TryGetValue(key, out del))
        {
            var callback = del as CallBack<T>;
            if (callback != null)
                callback(arg0);
            else
                Debug.LogError("this event list is null:" + key);
        }
    }

    public void TriggerEvent<T, U>(EventKey key, T arg0, U arg1)
    {
        Delegate del;
        if (eventDic.TryGetValue(key, out del))
        {
            var callback = del as CallBack<T, U>;
            if (callback != null)
                callback(arg0, arg1);
            else
                Debug.LogError("this event list is null:" + key);
        }
    }

    public void TriggerEvent<T, U, V>(EventKey key, T arg0, U arg1, V arg2)
    {
        Delegate del;
        if (eventDic.TryGetValue(key, out del))
        {
            var callback = del as CallBack<T, U, V>;
            if (callback != null)
                callback(arg0, arg1, arg2);
            else
                Debug.LogError("this event list is null:" + key);
        }
    }
}
