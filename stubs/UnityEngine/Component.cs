// Stand-in for Unity's Component and Behaviour: a part of a GameObject, and one that can be enabled.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject => m_gameObject;
        public Transform transform => m_gameObject.transform;

        public string tag
        {
            get => m_gameObject.tag;
            set => m_gameObject.tag = value;
        }

        public bool CompareTag(string tag) => m_gameObject.CompareTag(tag);
        public T GetComponent<T>() => m_gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => m_gameObject.GetComponent(type);
        public T[] GetComponents<T>() => m_gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => m_gameObject.SendMessage(methodName, value, options);
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        internal bool awoken, started, enabledSent;

        public bool enabled
        {
            get => m_enabled;
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (awoken && !m_destroyed && m_gameObject.activeInHierarchy)
                {
                    if (value) EngineHost.SendEnable(this);
                    else EngineHost.SendDisable(this);
                }
            }
        }

        public bool isActiveAndEnabled => enabledSent && !m_destroyed;
    }
}
