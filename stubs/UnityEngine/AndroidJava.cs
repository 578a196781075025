// Stand-in for the Unity engine's Java bridge (UnityEngine): AndroidJavaClass, AndroidJavaObject; written for this project's callers.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A Java object. This device runs no Java runtime, so creating one throws, as the engine does
    /// outside an Android player.
    /// </summary>
    public class AndroidJavaObject
    {
        protected AndroidJavaObject()
        {
            throw new Exception("JNI: no Java VM on this device (AndroidJavaObject needs an Android player)");
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            throw new Exception("JNI: no Java VM on this device");
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            throw new Exception("JNI: no Java VM on this device");
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            throw new Exception("JNI: no Java VM on this device");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }
    }
}
