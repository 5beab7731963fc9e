// Stand-in for the Unity engine (UnityEngine): AndroidJavaClass/AndroidJavaObject, calls into Java that only
// exist on an Android device. There is no Java here: making one throws, as it does off Android.
using System;

namespace UnityEngine
{
    public partial class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) => throw new NotSupportedException("There is no Java here: " + className);
        public T Call<T>(string methodName, params object[] args) => throw new NotSupportedException();
        public T GetStatic<T>(string fieldName) => throw new NotSupportedException();
    }

    public partial class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
