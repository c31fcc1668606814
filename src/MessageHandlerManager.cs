/*
 * Routes incoming messages to handler methods by message type. On Awake it publishes itself as
 * Instance and finds the active MessageHandlerController objects. It binds each public method
 * tagged with MessageHandlerAttribute into a delegate stored under that type, then calls the
 * controller's Initialize. InvokeMethod looks up a message's msgType and calls the stored
 * delegate. On destroy all handlers are cleared and every registered controller is deinitialized.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;

public class MessageHandlerManager : MonoBehaviour
{
    static MessageHandlerManager _instance;
    public static MessageHandlerManager Instance;
    public static bool LogFilter = false;
    public static GameObject MessageObject;

    public Dictionary<ushort, CustomNetworkMessageDelegate> messageHandlers = new Dictionary<ushort, CustomNetworkMessageDelegate>();

    public List<MessageHandlerController> allControllers = new List<MessageHandlerController>();

    void Awake()
    {
        Instance = this;
        MessageObject = gameObject;
        InitializeManager();
    }

    /// <summary>
    /// 销毁的时候注销事件
    /// </summary>
    void OnDestroy()
    {
        DeInitializeManager();
    }

    public void DeInitializeManager()
    {
        messageHandlers.Clear();
        for (int i = 0; i < allControllers.Count; i++)
        {
            allControllers[i].DeInitialize();
        }
        allControllers.Clear();
    }

    public void InitializeManager()
    {
        // FindObjectsOfType returns only active loaded objects, so controllers that are inactive
        // at Awake or created later have to be added through RegisterController.
        MessageHandlerController[] controllers = FindObjectsOfType<MessageHandlerController>();
        for (int i = 0; i < controllers.Length; i++)
        {
            MessageHandlerController controller = controllers[i];
            RegisterController(controller);
            controller.Initialize();
        }
    }

    public void UnregisterController(MessageHandlerController controller)
    {
        MethodInfo[] methodInfos = controller.GetType().GetMethods();
        for (int i = 0; i < methodInfos.Length; i++)
        {
            MethodInfo mInfo = methodInfos[i];
            object[] objs = mInfo.GetCustomAttributes(typeof(MessageHandlerAttribute), false);
            if (objs != null && objs.Length > 0)
            {
                MessageHandlerAttribute attr = objs[0] as MessageHandlerAttribute;
                if (attr != null)
                {
                    // Removal goes by type alone, so it drops whatever delegate is stored for that
                    // type, even one that another controller registered.
                    UnregisterHandler(attr.msgType);
                }
            }
        }
        allControllers.Remove(controller);
    }

    public void RegisterController(MessageHandlerController controller)
    {
        MethodInfo[] methodInfos = controller.GetType().GetMethods();
        for (int i = 0; i < methodInfos.Length; i++)
        {
            MethodInfo mInfo = methodInfos[i];
            object[] objs = mInfo.GetCustomAttributes(typeof(MessageHandlerAttribute), false);

            if (objs != null && objs.Length > 0)
            {
                MessageHandlerAttribute attr = objs[0] as MessageHandlerAttribute;
                if (attr != null)
                {
                    // The method is looked up by name on the controller instance and must match
                    // the CustomNetworkMessageDelegate signature, or CreateDelegate throws.
                    CustomNetworkMessageDelegate del = Delegate.CreateDelegate(typeof(CustomNetworkMessageDelegate), controller, mInfo.Name) as CustomNetworkMessageDelegate;
                    RegisterHandler(attr.msgType, del);
                }
            }
        }
        allControllers.Add(controller);
    }

    public void RegisterHandler(ushort messageType, CustomNetworkMessageDelegate customNetworkMessageDelegate)
    {
        try
        {
            // A duplicate type throws on Add and is only logged, so the first registration stays:
            // if two controllers handle 1001, the one registered first keeps it.
            messageHandlers.Add(messageType, customNetworkMessageDelegate);
        }
        catch
        {
            Debug.LogError("Message Type Exsit : " + messageType + " , Method : " + customNetworkMessageDelegate.Method);
        }
    }

    public void UnregisterHandler(ushort messageType)
    {
        messageHandlers.Remove(messageType);
    }

    public void InvokeMethod(CustomMessageBase customMsg)
    {
        CustomNetworkMessageDelegate action = null;
        if (messageHandlers.TryGetValue(customMsg.msgType, out action))
        {
            // A message without a msgType key carries 0 and is looked up like any other id.
            action(customMsg);
        }
        else
        {
            Debug.LogError("Message id do not exsit : " + customMsg.msgType);
        }
    }
}
