// Part of the Unity engine stand-in: finds the message methods a MonoBehaviour defines (any access
// level, most derived first, inherited ones too) and calls them, catching and reporting what they throw.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        // The most derived instance method of that name with exactly paramCount parameters (-1: 0 or 1,
        // preferring 1), searched from the type up to MonoBehaviour.
        internal static MethodInfo Find(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            MethodInfo found;
            lock (cache)
            {
                if (cache.TryGetValue(key, out found))
                {
                    return found;
                }
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                MethodInfo zero = null;
                foreach (MethodInfo m in t.GetMethods(Declared))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    int n = m.GetParameters().Length;
                    if (n == paramCount || (paramCount == -1 && n == 1))
                    {
                        found = m;
                        break;
                    }
                    if (paramCount == -1 && n == 0)
                    {
                        zero = m;
                    }
                }
                found = found ?? zero;
                if (found != null)
                {
                    break;
                }
            }
            lock (cache)
            {
                cache[key] = found;
            }
            return found;
        }

        // For Invoke/StartCoroutine by name: a method taking one argument when one is given.
        internal static MethodInfo FindByName(Type type, string name, bool withArgument)
        {
            return withArgument ? Find(type, name, -1) : Find(type, name, 0) ?? Find(type, name, -1);
        }

        // Calls a parameterless message if the behaviour defines it; returns what it returned.
        internal static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Find(mb.GetType(), name, 0);
            return m == null ? null : Invoke(mb, m, null);
        }

        internal static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception ex)
            {
                EngineHost.ReportException(ex);
                return null;
            }
        }

        internal static object[] Arguments(MethodInfo m, object value)
        {
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 0)
            {
                return null;
            }
            Type pt = ps[0].ParameterType;
            if (value == null && pt.IsValueType)
            {
                value = Activator.CreateInstance(pt);
            }
            return new[] { value };
        }

        // SendMessage to one object: every MonoBehaviour on it that defines the method (active objects only).
        internal static bool SendToObject(GameObject go, string methodName, object value, bool requireActive)
        {
            if (go == null || go.destroyed || (requireActive && !go.activeInHierarchy))
            {
                return false;
            }
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed)
                {
                    continue;
                }
                MethodInfo m = Find(mb.GetType(), methodName, -1);
                if (m == null)
                {
                    continue;
                }
                received = true;
                Invoke(mb, m, Arguments(m, value));
            }
            return received;
        }

        internal static void CheckReceiver(bool received, string methodName, SendMessageOptions options)
        {
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }
}
