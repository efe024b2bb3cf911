// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass): there is no Android device
// here. A call that would reach Java is printed as the device would receive it; the list object that
// the Pangle stand-in hands back answers size and get from the ads it holds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string name;
        readonly List<object> items;

        public AndroidJavaObject(string className, params object[] args) => name = className;
        internal AndroidJavaObject(List<object> items) : this("java.util.List") => this.items = items;

        public void Call(string methodName, params object[] args) => Console.WriteLine($"[android] {name}.{methodName}({string.Join(", ", args)})");

        public T Call<T>(string methodName, params object[] args)
        {
            if (items != null) return (T)(methodName == "size" ? (object)items.Count : items[(int)args[0]]);
            Call(methodName, args);
            return Result<T>(name + "." + methodName + "()");
        }
        public T CallStatic<T>(string methodName, params object[] args) => Call<T>(methodName, args);
        public T GetStatic<T>(string fieldName) => Result<T>(name + "." + fieldName);

        static T Result<T>(string name) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name) : default;
        public override string ToString() => name;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
