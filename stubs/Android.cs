// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaObject/AndroidJavaClass): there is no Java side,
// so every call is written to the log and returns default(T), or a new stand-in object when T is a Java object.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        // The Java class, or a description of where the object came from, e.g. "com.x.Y.instance()".
        protected readonly string name;

        public AndroidJavaObject(string className, params object[] args) { name = className; }

        public void Call(string method, params object[] args) { Log("Call", method, args); }
        public T Call<T>(string method, params object[] args) => Result<T>("Call", method, args);
        public void CallStatic(string method, params object[] args) { Log("CallStatic", method, args); }
        public T CallStatic<T>(string method, params object[] args) => Result<T>("CallStatic", method, args);
        public void Dispose() { }

        T Result<T>(string kind, string method, object[] args)
        {
            Log(kind, method, args);
            string made = name + "." + method + "(" + Join(args) + ")";
            if (typeof(T) == typeof(AndroidJavaClass)) return (T)(object)new AndroidJavaClass(made);
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) return (T)(object)new AndroidJavaObject(made);
            return default(T);
        }

        void Log(string kind, string method, object[] args)
        {
            Debug.Log(GetType().Name + " " + name + "." + kind + " " + method + "(" + Join(args) + ")");
        }

        static string Join(object[] args) => args == null ? "" : string.Join(", ", args.Select(Format));

        static string Format(object a)
        {
            if (a == null) return "null";
            if (a is string s) return s;
            if (a is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
            return Convert.ToString(a, CultureInfo.InvariantCulture);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
