// Stand-in for the Unity engine: the AndroidJava bridge, reaching the C# class named like the Java one.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly Type type;
        readonly object obj;

        internal AndroidJavaObject(Type type, object obj) { this.type = type; this.obj = obj; }
        public AndroidJavaObject(string className, params object[] args)
        {
            type = JavaClass(className);
            var a = Unwrap(args);
            var ctor = Array.Find(type.GetConstructors(), c => c.GetParameters().Length == a.Length)
                ?? throw new Exception("java.lang.NoSuchMethodError: no constructor of " + className + " with " + a.Length + " arguments");
            obj = ctor.Invoke(BindingFlags.DoNotWrapExceptions, null, Fit(a, ctor.GetParameters()), null);
        }

        internal static Type JavaClass(string className)
        {
            return Types.Full(className) ?? throw new Exception("java.lang.ClassNotFoundException: " + className);
        }

        public void Call(string methodName, params object[] args) { Reach(obj, methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return Return<T>(Reach(obj, methodName, args)); }
        public void CallStatic(string methodName, params object[] args) { Reach(null, methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Return<T>(Reach(null, methodName, args)); }
        public T GetStatic<T>(string fieldName) { return Return<T>(Reach(null, fieldName, new object[0])); }

        object Reach(object target, string name, object[] args)
        {
            var a = Unwrap(args);
            var flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            // Methods are matched by name and argument count only, and the first match found is
            // used. Unity instead builds a JNI signature from the argument types and throws
            // AndroidJavaException rather than a plain Exception.
            var m = Array.Find(type.GetMethods(flags), x => x.Name == name && x.GetParameters().Length == a.Length);
            if (m != null) return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, Fit(a, m.GetParameters()), null);
            if (a.Length == 0)
            {
                var f = type.GetField(name, flags);
                if (f != null) return f.GetValue(target);
                var p = type.GetProperty(name, flags);
                if (p != null) return p.GetValue(target);
            }
            throw new Exception("java.lang.NoSuchMethodError: no method " + name + " in " + type.FullName);
        }

        static object[] Unwrap(object[] args)
        {
            args = args ?? new object[0];
            return Array.ConvertAll(args, x => x is AndroidJavaObject j ? j.obj : x);
        }

        static object[] Fit(object[] a, ParameterInfo[] ps)
        {
            for (int i = 0; i < a.Length; i++)
                if (a[i] != null && !ps[i].ParameterType.IsInstanceOfType(a[i])) a[i] = Convert.ChangeType(a[i], ps[i].ParameterType);
            return a;
        }

        static T Return<T>(object r)
        {
            if (r == null) return default(T);
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)(r as AndroidJavaObject ?? new AndroidJavaObject(r.GetType(), r));
            return (T)Convert.ChangeType(r, typeof(T));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(JavaClass(className), null) { }
    }
}
