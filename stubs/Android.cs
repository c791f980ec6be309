// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject): no Java runs here. A Java
// object is its class name and arguments; a toast's show() writes its text to the screen output.

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        readonly string className;
        readonly object[] args;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args;
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return typeof(FieldType) == typeof(AndroidJavaObject) ? (FieldType)(object)new AndroidJavaObject(className + "." + fieldName) : default(FieldType);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return CallStatic<ReturnType>(methodName, args); }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return typeof(ReturnType) == typeof(AndroidJavaObject) ? (ReturnType)(object)new AndroidJavaObject(className + "." + methodName, args) : default(ReturnType);
        }

        /// <summary>runOnUiThread runs its runnable; show() on a made toast prints the toast's text.</summary>
        public void Call(string methodName, params object[] args)
        {
            if (methodName == "runOnUiThread") ((AndroidJavaRunnable)args[0])();
            if (methodName == "show" && className.EndsWith(".makeText")) Engine.output.WriteLine("toast: " + ((AndroidJavaObject)this.args[1]).args[0]);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
