// Stand-in for Unity's Android bridge objects (AndroidJavaObject, AndroidJavaClass, AndroidJavaRunnable):
// instead of JNI, each call goes by Java class and method name to the device stand-in (AndroidDevice).
using System;

namespace UnityEngine
{
    /// <summary>A Java Runnable made from C# code; the activity's runOnUiThread runs it.</summary>
    public delegate void AndroidJavaRunnable();

    /// <summary>A Java object on the device; calls are answered by AndroidDevice.</summary>
    public class AndroidJavaObject
    {
        internal readonly string m_ClassName;
        internal readonly JavaObject m_Java;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
            m_Java = AndroidDevice.NewObject(className, args ?? new object[0]);
        }

        internal AndroidJavaObject(string className, JavaObject java)
        {
            m_ClassName = className;
            m_Java = java;
        }

        public void Call(string methodName, params object[] args)
        {
            AndroidDevice.CallMethod(this, methodName, args ?? new object[0]);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return AndroidDevice.Convert<T>(AndroidDevice.CallMethod(this, methodName, args ?? new object[0]));
        }

        public void CallStatic(string methodName, params object[] args)
        {
            AndroidDevice.CallStatic(m_ClassName, methodName, args ?? new object[0]);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return AndroidDevice.Convert<T>(AndroidDevice.CallStatic(m_ClassName, methodName, args ?? new object[0]));
        }

        public T GetStatic<T>(string fieldName)
        {
            return AndroidDevice.Convert<T>(AndroidDevice.GetStatic(m_ClassName, fieldName));
        }

        public void SetStatic<T>(string fieldName, T val)
        {
            AndroidDevice.SetStatic(m_ClassName, fieldName, val);
        }

        public override string ToString()
        {
            return m_ClassName;
        }
    }

    /// <summary>A Java class: its static methods and fields.</summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, (JavaObject)null)
        {
        }
    }
}
