/*
 * Routes an event to one registered handler by its integer code. Static AddHandler stores a target
 * object and a reflected method under the code in a single shared instance. Static Excute looks
 * the code up and invokes that method with the event's parameter. Each code maps to at most one
 * handler, so a handler must be registered before its event is sent, and a code must be removed
 * before it is registered again.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventHandlerManager
{
    /// <summary>
    /// int 是事件号，第一个Object是实例，第二个Method是方法从EventController中取
    /// </summary>
    private Dictionary<int,EventController> events=new Dictionary<int,EventController>();

    public EventHandlerManager() { }

    private static EventHandlerManager eventHandlerManager = new EventHandlerManager();

    /// <summary>
    /// 执行实际方法
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="data"></param>
    public void ExcuteMethod<T>(EventData<T> data) {

        // An event whose code has no handler is dropped without any message.
        if (events.ContainsKey(data.getEventCode()))
        {
            EventController ec = events[data.getEventCode()];
            try
            {
                // The handler method must take exactly one parameter that accepts a T; proxy is
                // the instance it runs on.
                ec.method.Invoke(ec.proxy, new object[] { data.getParam()});
            }
            catch (Exception e)
            {
                // Reflection errors and exceptions raised inside the handler (wrapped as
                // TargetInvocationException) are logged here, not passed back to the sender.
                Debug.LogException(e);
            }
            
        }
    }

    /// <summary>
    /// 添加处理者
    /// </summary>
    /// <param name="eventCode"></param>
    /// <param name="proxy"></param>
    /// <param name="method"></param>
    public static void AddHandler(int eventCode, object proxy, MethodInfo method)
    {
        eventHandlerManager.events.Add(eventCode, new EventController(proxy,method));
    }

    /// <summary>
    /// 移除处理者
    /// </summary>
    /// <param name="eventCode"></param>
    public static void RemoveHandler(int eventCode)
    {
        // Removing a code that was never added does nothing.
        eventHandlerManager.events.Remove(eventCode);
    }

    /// <summary>
    /// 转发事件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="data"></param>
    public static void Excute<T>(EventData<T> data)
    {
        eventHandlerManager.ExcuteMethod<T>(data);
    }
}


/// <summary>
/// 事件数据
/// </summary>
public class EventData<T>
{
    /// <summary>
    /// 事件Code
    /// </summary>
    private int eventCode;

    /// <summary>
    /// 事件参数
    /// </summary>
    private T param;

    public EventData() { }

    public int getEventCode()
    {
        return eventCode;
    }

    public void setEventCode(int eventCode)
    {
        this.eventCode = eventCode;
    }

    public T getParam()
    {
        return param;
    }

    public void setParam(T param)
    {
        this.param = param;
    }
}


public class EventController
{
    public object proxy;
    public MethodInfo method;

    public EventController() { }

    public EventController(object proxy, MethodInfo method)
    {
        this.proxy = proxy;
        this.method = method;
    }
}
