// Stand-in for Unity's Android JNI bridge on a host with no Java VM: calls do nothing and return default values.
using System;

namespace UnityEngine
{
#pragma warning disable CS8981 // Unity's own lower-case name
    public struct jvalue
    {
    }
#pragma warning restore CS8981

    public static class AndroidJNI
    {
        public static IntPtr FindClass(string name) => IntPtr.Zero;
        public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig) => IntPtr.Zero;
        public static int GetStaticIntField(IntPtr clazz, IntPtr fieldID) => 0;
        public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args) => IntPtr.Zero;
        public static string CallStringMethod(IntPtr obj, IntPtr methodID, jvalue[] args) => null;
    }

    public static class AndroidJNIHelper
    {
        public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature) => IntPtr.Zero;
    }

    public class AndroidJavaObject : IDisposable
    {
        /// <summary>
        /// Keeps no Java object and checks nothing, so a class name that does not exist gives no
        /// error here, while Unity throws an AndroidJavaException.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args) { }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) => default(ReturnType);
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) => default(ReturnType);
        public FieldType GetStatic<FieldType>(string fieldName) => default(FieldType);
        public IntPtr GetRawObject() => IntPtr.Zero;
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
