// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaClass and AndroidJavaObject). The
// activity and Toast behind it are the device's: runOnUiThread runs its runnable, a toast's show
// prints its text, and any other call on the activity is printed and kept in Host.activityCalls.
// The ad network is not rebuilt: the host sends the activity's answer to
// AdController.onAppLovinEventReceived, as the Java side would.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable ();

    public class AndroidJavaObject
    {
        // What the activity was asked, and the toasts shown, in order; read by the host.
        public static List<string> activityCalls = new List<string> ();

        internal string text;

        public void Call (string methodName, params object[] args)
        {
            if (methodName == "runOnUiThread") {
                ((AndroidJavaRunnable)args [0]) ();
                return;
            }
            string call = text ?? methodName;
            Console.WriteLine ("[android] " + call);
            activityCalls.Add (call);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass (string className)
        {
        }

        // currentActivity, or a Toast length.
        public T GetStatic<T> (string fieldName)
        {
            return (T)(fieldName == "currentActivity" ? new AndroidJavaObject () : (object)1);
        }

        // makeText(activity, text, length) gives a toast.
        public T CallStatic<T> (string methodName, params object[] args)
        {
            return (T)(object)new AndroidJavaObject { text = (string)args [1] };
        }
    }
}
