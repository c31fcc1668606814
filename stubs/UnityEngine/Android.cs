// Stand-in for Unity's Android bridge (AndroidJavaClass/AndroidJavaObject) and the phone's side of it: the activity
// com.unity3d.player.UnityPlayer.currentActivity and com.umeng.onlineconfig.UnityMethodHelper of a device with no
// billing, no SIM and no carrier SDK. `pay` answers unpaid; only a test's own ReportPayResult call reports paid.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal AndroidJavaObject()
        {
        }

        public void Dispose()
        {
        }

        // The activity's void methods: pay and onExit answer through UnitySendMessage on the next frame;
        // the phone call, more-games page, double-pay and SMS settings have nothing to do on this device.
        public void Call(string methodName, params object[] args)
        {
            if (methodName == "pay")
            {
                UnitySendMessage("IAPController", "onPayResult", string.Join("&", args[0], args[1], args[2], "0", "购买失败！"));
            }
            else if (methodName == "onExit")
            {
                UnitySendMessage("IAPController", "onExitResult", "true");
            }
        }

        // The activity's getters: no value on this device (empty text, 0); getIsExit is true, as the game shows its
        // own exit dialog where there is no carrier one.
        public T Call<T>(string methodName)
        {
            if (methodName == "getIsExit")
            {
                return (T)(object)true;
            }
            return typeof(T) == typeof(string) ? (T)(object)string.Empty : default(T);
        }

        // Not called by src or player: a test's way to answer a purchase as the billing SDK would (e.g. "10003&&&1&ok").
        public static void ReportPayResult(string result)
        {
            GameObject go = GameObject.Find("IAPController");
            if (go != null)
            {
                go.SendMessage("onPayResult", result);
            }
        }

        // The activity's answer reaches the named object on the next frame, as Unity's UnitySendMessage does.
        static void UnitySendMessage(string objectName, string methodName, string message)
        {
            Action send = null;
            send = () =>
            {
                EngineHost.PhysicsStep -= send;
                GameObject go = GameObject.Find(objectName);
                if (go != null)
                {
                    go.SendMessage(methodName, message);
                }
            };
            EngineHost.PhysicsStep += send;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                return (T)(object)new AndroidJavaObject();
            }
            throw new Exception("java.lang.NoSuchFieldError: " + className + "." + fieldName);
        }

        // UnityMethodHelper's getImsi / getIccid: no SIM, so empty text.
        public T CallStatic<T>(string methodName)
        {
            return Call<T>(methodName);
        }
    }
}
