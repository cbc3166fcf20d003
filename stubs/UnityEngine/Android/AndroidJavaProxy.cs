// Stand-in for Unity's AndroidJavaProxy: a C# object implementing a Java interface. The device stand-in
// calls it through Invoke(methodName, args), which finds the C# method of that name by reflection, as Unity does.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class AndroidJavaProxy
    {
        /// <summary>Name of the Java interface this proxy implements.</summary>
        internal readonly string m_JavaInterface;

        public AndroidJavaProxy(string javaInterface)
        {
            m_JavaInterface = javaInterface;
        }

        /// <summary>Calls the method named methodName whose parameters take args; a missing one logs and gives null.</summary>
        public virtual object Invoke(string methodName, object[] args)
        {
            if (args == null) args = new object[0];
            foreach (MethodInfo m in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (m.Name != methodName || m.DeclaringType == typeof(AndroidJavaProxy) || m.DeclaringType == typeof(object))
                    continue;
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length != args.Length) continue;
                object[] converted = new object[args.Length];
                bool ok = true;
                for (int i = 0; i < args.Length && ok; i++)
                    ok = TryConvert(args[i], ps[i].ParameterType, out converted[i]);
                if (!ok) continue;
                try
                {
                    return m.Invoke(this, converted);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
                }
            }
            Debug.LogWarning("AndroidJavaProxy " + m_JavaInterface + ": no method " + methodName + " with " + args.Length + " argument(s)");
            return null;
        }

        static bool TryConvert(object value, Type type, out object result)
        {
            result = null;
            if (value == null) return !type.IsValueType;
            if (type.IsInstanceOfType(value)) { result = value; return true; }
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
            {
                try { result = System.Convert.ChangeType(value, type); return true; }
                catch (Exception) { return false; }
            }
            return false;
        }
    }
}
