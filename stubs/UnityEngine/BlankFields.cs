// Stand-in for UnityEngine (not the real engine): fills a new component's empty serialized GameObject/Component fields with blank children, since no scene or prefab data is loaded.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class BlankFields
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        const int MaxDepth = 2;
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        static int s_Depth;

        /// <summary>
        /// Unity leaves such fields null on a new component, but here each one gets a new child of
        /// the component's own object, named after the field, or that child's Transform or added
        /// component. If filling leads back into Fill, the shared depth counter stops after two
        /// nested levels, and fields deeper than that stay null.
        /// </summary>
        internal static void Fill(Component c)
        {
            if (s_Depth >= MaxDepth)
            {
                return;
            }
            FieldInfo[] fields = FieldsOf(c.GetType());
            if (fields.Length == 0)
            {
                return;
            }
            s_Depth++;
            try
            {
                foreach (FieldInfo f in fields)
                {
                    Type ft = f.FieldType;
                    if (f.GetValue(c) is Array sized)
                    {
                        // An array the script sized itself: its empty slots get blanks too.
                        for (int i = 0; i < sized.Length; i++)
                        {
                            if (sized.GetValue(i) == null)
                            {
                                sized.SetValue(Blank(c, f.Name + i, ft.GetElementType()), i);
                            }
                        }
                        continue;
                    }
                    if (f.GetValue(c) != null)
                    {
                        continue;
                    }
                    if (ft.IsArray)
                    {
                        f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                        continue;
                    }
                    GameObject child = new GameObject(f.Name, c.m_GameObject.m_IsAsset);
                    child.m_Transform.SetParent(c.m_GameObject.m_Transform, false);
                    if (ft == typeof(GameObject))
                    {
                        f.SetValue(c, child);
                    }
                    else if (ft == typeof(Transform))
                    {
                        f.SetValue(c, child.m_Transform);
                    }
                    else
                    {
                        f.SetValue(c, child.AddComponent(ft));
                    }
                }
            }
            finally
            {
                s_Depth--;
            }
        }

        static object Blank(Component c, string name, Type type)
        {
            GameObject child = new GameObject(name, c.m_GameObject.m_IsAsset);
            child.m_Transform.SetParent(c.m_GameObject.m_Transform, false);
            if (type == typeof(GameObject)) return child;
            if (type == typeof(Transform)) return child.m_Transform;
            return child.AddComponent(type);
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
            for (Type t = type; t != null && !IsEngineType(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    if (IsSerialized(f) && !f.IsDefined(typeof(HideInInspector), true) && IsBlankable(f.FieldType))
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

        internal static bool IsEngineType(Type t)
        {
            string ns = t.Namespace ?? "";
            return t == typeof(object) || ns == "UnityEngine" || ns.StartsWith("UnityEngine.");
        }

        // Unity's rule: public or [SerializeField], and not static, const, readonly or [NonSerialized].
        internal static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsLiteral && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
        }

        static bool IsBlankable(Type ft)
        {
            if (ft.IsArray)
            {
                Type e = ft.GetElementType();
                return e == typeof(GameObject) || typeof(Component).IsAssignableFrom(e);
            }
            if (ft == typeof(GameObject) || ft == typeof(Transform))
            {
                return true;
            }
            return typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && !ft.ContainsGenericParameters
                && ft != typeof(Component) && ft != typeof(Behaviour) && ft != typeof(MonoBehaviour)
                && ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }
    }
}
