// Stand-in for UnityEngine (not the real engine): Component, the base of everything attached to a GameObject.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return ReferenceEquals(m_GameObject, null) ? null : m_GameObject.m_Transform; }
        }

        public override string name
        {
            get { return ReferenceEquals(m_GameObject, null) ? base.name : m_GameObject.name; }
            set
            {
                if (ReferenceEquals(m_GameObject, null))
                {
                    base.name = value;
                }
                else
                {
                    m_GameObject.name = value;
                }
            }
        }

        public string tag
        {
            get { return ReferenceEquals(m_GameObject, null) ? "Untagged" : m_GameObject.tag; }
            set { if (!ReferenceEquals(m_GameObject, null)) m_GameObject.tag = value; }
        }

        public bool CompareTag(string tag)
        {
            // Only the two strings are compared here; Unity also checks that the tag is defined in
            // its tag list and reports an error when it is not.
            return this.tag == tag;
        }

        bool HasObject
        {
            get { return !ReferenceEquals(m_GameObject, null); }
        }

        public T GetComponent<T>()
        {
            return HasObject ? m_GameObject.GetComponent<T>() : default(T);
        }

        public Component GetComponent(Type type)
        {
            return HasObject ? m_GameObject.GetComponent(type) : null;
        }

        public Component GetComponent(string type)
        {
            return HasObject ? m_GameObject.GetComponent(type) : null;
        }

        public T[] GetComponents<T>()
        {
            return HasObject ? m_GameObject.GetComponents<T>() : new T[0];
        }

        public Component[] GetComponents(Type type)
        {
            return HasObject ? m_GameObject.GetComponents(type) : new Component[0];
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return HasObject ? m_GameObject.GetComponentInChildren<T>(includeInactive) : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return HasObject ? m_GameObject.GetComponentsInChildren<T>(includeInactive) : new T[0];
        }

        public T GetComponentInParent<T>()
        {
            return HasObject ? m_GameObject.GetComponentInParent<T>() : default(T);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            return HasObject ? m_GameObject.GetComponentsInParent<T>(includeInactive) : new T[0];
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (HasObject)
            {
                m_GameObject.SendMessage(methodName, value, options);
            }
        }

        public void SendMessageUpwards(string methodName, SendMessageOptions options)
        {
            SendMessageUpwards(methodName, null, options);
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (HasObject)
            {
                m_GameObject.SendMessageUpwards(methodName, value, options);
            }
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            BroadcastMessage(methodName, null, options);
        }

        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (HasObject)
            {
                m_GameObject.BroadcastMessage(methodName, parameter, options);
            }
        }

        internal override void DestroyNow()
        {
            Engine.DestroyComponent(this);
        }
    }
}
