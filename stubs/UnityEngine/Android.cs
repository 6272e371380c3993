// Stand-in for Unity's Android bridge. The device is not rebuilt: a call answers the default of
// its type, a Java object result is a blank object whose calls answer the same way, and a
// runnable handed to a call (runOnUiThread) runs at once.
namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args)
        {
            foreach (var a in args) (a as AndroidJavaRunnable)?.Invoke();
        }

        public T Call<T>(string methodName, params object[] args) { return Answer<T>(); }

        public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(); }

        public void CallStatic(string methodName, params object[] args) { }

        public T GetStatic<T>(string fieldName) { return Answer<T>(); }

        private static T Answer<T>()
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("") : default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
    }
}
