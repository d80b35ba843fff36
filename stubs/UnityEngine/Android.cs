// Stand-in for Unity's Android interop (AndroidJavaObject/Class/Proxy, AndroidJNI ...): there is no Java VM here,
// so calls do nothing and return the type's default.
using System;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject : IDisposable
    {
        /// <summary>
        /// Ignores its arguments and creates no Java object, whereas Unity's constructor makes an
        /// instance of the named Java class.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return default; }
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) { return default; }
        public T Get<T>(string fieldName) { return default; }
        public T GetStatic<T>(string fieldName) { return default; }
        public void Set<T>(string fieldName, T val) { }
        public void SetStatic<T>(string fieldName, T val) { }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface) { }
    }

    public static class AndroidJNI { }

    public static class AndroidJNIHelper { }
}
