// Stand-in of Unity's bridge to Java (AndroidJavaClass, AndroidJavaObject), written for this project:
// a Java class is reached as the C# stand-in of the same full name (see stubs/Android/).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private readonly object instance;

        internal AndroidJavaObject(object instance)
        {
            this.instance = instance;
        }

        public void Call(string methodName, params object[] args)
        {
            instance.GetType().GetMethod(methodName).Invoke(instance, args);
        }
    }

    public class AndroidJavaClass
    {
        private readonly Type type;

        public AndroidJavaClass(string className)
        {
            type = typeof(AndroidJavaClass).Assembly.GetType(className, true);
        }

        public T GetStatic<T>(string fieldName)
        {
            var value = type.GetField(fieldName).GetValue(null);
            return value is T found ? found : (T)(object)new AndroidJavaObject(value);
        }
    }
}
