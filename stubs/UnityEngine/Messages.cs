// Stand-in for UnityEngine (not the real engine): finds and calls Unity messages (Awake, Update, SendMessage targets ...) by name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

        // The most derived method of that name and parameter count, any access level, declared below MonoBehaviour.
        internal static MethodInfo Find(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            lock (s_Cache)
            {
                if (s_Cache.TryGetValue(key, out MethodInfo cached))
                {
                    return cached;
                }
            }
            MethodInfo found = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(Flags))
                {
                    if (mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length == paramCount)
                    {
                        found = mi;
                        break;
                    }
                }
            }
            lock (s_Cache)
            {
                s_Cache[key] = found;
            }
            return found;
        }

        // A one-parameter method that takes the value, else a parameterless one.
        internal static MethodInfo FindForValue(Type type, string name, object value)
        {
            MethodInfo one = Find(type, name, 1);
            if (one != null)
            {
                Type p = one.GetParameters()[0].ParameterType;
                if (value == null ? (!p.IsValueType || Nullable.GetUnderlyingType(p) != null) : p.IsInstanceOfType(value))
                {
                    return one;
                }
            }
            return Find(type, name, 0) ?? (value == null ? one : null);
        }

        internal static object Invoke(object target, MethodInfo mi, object value)
        {
            ParameterInfo[] ps = mi.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                Type p = ps[0].ParameterType;
                args = new[] { value ?? (p.IsValueType ? Activator.CreateInstance(p) : null) };
            }
            try
            {
                return mi.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e, target as Object);
            }
            catch (Exception e)
            {
                Debug.LogException(e, target as Object);
            }
            return null;
        }

        // Calls a parameterless message if the component declares it; exceptions are logged.
        internal static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo mi = Find(mb.GetType(), name, 0);
            return mi == null ? null : Invoke(mb, mi, null);
        }

        internal static void Send(IEnumerable<GameObject> targets, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject go in targets)
            {
                if (go.m_Destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.m_Destroyed)
                    {
                        MethodInfo mi = FindForValue(mb.GetType(), name, value);
                        if (mi != null)
                        {
                            received = true;
                            Invoke(mb, mi, value);
                        }
                    }
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + name + " has no receiver!");
            }
        }
    }
}
