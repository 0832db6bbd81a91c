// Stand-in for the Android side (AndroidJavaClass / AndroidJavaObject, the game's activity and its
// ad SDK): every call that reaches the activity is written to the console and kept in `calls` for a
// test to read. There is no backend, so a call that asks for a value (GetCustomText) answers null.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public static readonly List<string> calls = new List<string>();
        readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
        {
            return (T)new AndroidJavaObject(className + "." + fieldName);
        }

        public void Call(string methodName, params object[] args)
        {
            string call = methodName + "(" + string.Join(", ", args.Select(a => Convert.ToString(a))) + ")";
            calls.Add(call);
            Console.WriteLine("activity: " + call);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
