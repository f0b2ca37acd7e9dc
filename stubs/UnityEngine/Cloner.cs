// Stand-in for UnityEngine (not the real engine): Instantiate's copy of a GameObject hierarchy, remapping references inside it as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3 position, Quaternion rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject;
            Component sourceComponent = original as Component;
            if (sourceComponent != null)
            {
                source = sourceComponent.m_GameObject;
            }
            if (source == null)
            {
                Object copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CopyTree(source, map, pairs);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> p in pairs)
            {
                CopyFields(p.Key, p.Value, map);
            }

            bool asset = Engine.s_AssetMode > 0 || (!ReferenceEquals(parent, null) && parent.m_GameObject.m_IsAsset);
            if (!ReferenceEquals(parent, null))
            {
                root.m_Transform.m_Parent = parent;
                parent.m_Children.Add(root.m_Transform);
            }
            if (worldSpace)
            {
                root.m_Transform.position = position;
                root.m_Transform.rotation = rotation;
            }
            else if (ReferenceEquals(parent, null))
            {
                root.m_Transform.position = source.m_Transform.position;
                root.m_Transform.rotation = source.m_Transform.rotation;
            }
            if (!asset)
            {
                root.m_SceneHandle = SceneManagement.SceneManager.HandleForNewObject();
                Engine.GoLive(root);
            }

            if (sourceComponent != null)
            {
                return map.TryGetValue(sourceComponent, out object c) ? (Object)c : null;
            }
            return root;
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject dst = new GameObject(src.name, true);
            dst.m_ActiveSelf = src.m_ActiveSelf;
            dst.layer = src.layer;
            dst.tag = src.tag;
            map[src] = dst;
            map[src.m_Transform] = dst.m_Transform;
            dst.m_Transform.localPosition = src.m_Transform.localPosition;
            dst.m_Transform.localRotation = src.m_Transform.localRotation;
            dst.m_Transform.localScale = src.m_Transform.localScale;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                {
                    continue;
                }
                Type t = c.GetType();
                Component n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? (Component)Activator.CreateInstance(t, true)
                    : (Component)RuntimeHelpers.GetUninitializedObject(t);
                n.m_GameObject = dst;
                if (c is Behaviour b)
                {
                    ((Behaviour)n).m_Enabled = b.m_Enabled;
                }
                dst.m_Components.Add(n);
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform child in src.m_Transform.m_Children)
            {
                if (child.m_GameObject.m_Destroyed)
                {
                    continue;
                }
                GameObject cc = CopyTree(child.m_GameObject, map, pairs);
                cc.m_Transform.m_Parent = dst.m_Transform;
                dst.m_Transform.m_Children.Add(cc.m_Transform);
            }
            return dst;
        }

        // Every instance field is copied shallowly, references into the copied hierarchy are remapped and
        // serialized arrays and lists are copied; fields Unity would not serialize keep the new instance's
        // own collections and delegates.
        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            // Unity's Instantiate copies only serialized fields, so a private int with no
            // [SerializeField] keeps its initializer value in a Unity clone, while here it takes
            // the source's value.
            foreach (FieldInfo f in FieldsOf(src.GetType()))
            {
                if (f.IsInitOnly)
                {
                    continue;
                }
                object v = f.GetValue(src);
                bool serialized = BlankFields.IsSerialized(f);
                if (v == null)
                {
                    if (serialized || !(f.GetValue(dst) is ICollection))
                    {
                        f.SetValue(dst, null);
                    }
                    continue;
                }
                if (v is Delegate)
                {
                    continue;
                }
                if (v is Object)
                {
                    f.SetValue(dst, Remap(v, map));
                }
                else if (v is ICollection && !serialized)
                {
                    continue;
                }
                else if (v is Array arr)
                {
                    Array copy = (Array)arr.Clone();
                    for (int i = 0; i < copy.Length; i++)
                    {
                        if (copy.Rank == 1 && copy.GetValue(i) is Object)
                        {
                            copy.SetValue(Remap(copy.GetValue(i), map), i);
                        }
                    }
                    f.SetValue(dst, copy);
                }
                else if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
                {
                    IList copy = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in list)
                    {
                        copy.Add(e is EventDelegate d ? d.CopyFor(o => Remap(o, map)) : Remap(e, map));
                    }
                    f.SetValue(dst, copy);
                }
                else
                {
                    f.SetValue(dst, v);
                }
            }
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            return v != null && map.TryGetValue(v, out object mapped) ? mapped : v;
        }

        static FieldInfo[] FieldsOf(Type type)
        {
            lock (s_Fields)
            {
                if (s_Fields.TryGetValue(type, out FieldInfo[] cached))
                {
                    return cached;
                }
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    if (!f.IsLiteral)
                    {
                        list.Add(f);
                    }
                }
            }
            FieldInfo[] result = list.ToArray();
            lock (s_Fields)
            {
                s_Fields[type] = result;
            }
            return result;
        }
    }
}
