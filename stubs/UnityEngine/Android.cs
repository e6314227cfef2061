// Stand-in for Unity's Android bridge. The activity's ad, purchase and OPPO SDK is not rebuilt:
// every call is logged in EngineLoop.SdkCalls, CallStatic<T> answers the default (false), and
// nothing is ever paid. The SDK's answers come back through ADManager's public callbacks.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public T GetStatic<T>(string fieldName)
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + fieldName) : default(T);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            EngineLoop.SdkCalls.Add((methodName + " " + string.Join(",", args)).Trim());
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            CallStatic(methodName, args);
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
