// Stand-in for the Unity engine's Java bridge: AndroidJavaClass("a.b.C").CallStatic(...) calls the
// static method of the same name on the stand-in class a.b.C in stubs/Android.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected Type javaClass;

        public void CallStatic(string methodName, params object[] args)
        {
            Call(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)Call(methodName, args);
        }

        object Call(string methodName, object[] args)
        {
            MethodInfo m = javaClass.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static);
            if (m == null)
                throw new MissingMethodException(javaClass.FullName, methodName);
            return m.Invoke(null, args);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            // The name is looked up as a C# type in this assembly and its methods are called by
            // reflection; Unity's AndroidJavaClass reaches a Java class through JNI.
            javaClass = typeof(AndroidJavaClass).Assembly.GetType(className);
            if (javaClass == null)
                throw new TypeLoadException("java class not found: " + className);
        }
    }
}
