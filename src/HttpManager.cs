/*
 * Sends a request message and dispatches the server's JSON reply to the registered message
 * handlers. When a ServerHandlerManager instance exists, the request is answered in-process and
 * nothing goes over the network. Otherwise the body is posted with WWW to the base URL plus the
 * message's relative URL, while a connection notice shows and a timeout timer runs. In both cases
 * a reply with a "messages" array is split into several messages, and any other reply is handled
 * as a single message routed by its msgType.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using LitJson;
using ServerSimulation;

public class HttpManager
{
    public const string URL = "http://10.0.0.90:8080/GameBack/";

    static C2SMessageBase m_lastMessageBase;

    public static C2SMessageBase lastMessageBase
    {
        get { return m_lastMessageBase; }
        set { m_lastMessageBase = value; }
    }

    static HttpManager m_instance;
    public static HttpManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new HttpManager();
                return m_instance;
            }
            else
            {
                return m_instance;
            }
        }
    }

    /// <summary>
    /// Being an iterator, the method does nothing until it is enumerated, normally by
    /// StartCoroutine.
    /// </summary>
    public IEnumerator ConnectUrl(C2SMessageBase messageBase)
    {
        if (ServerHandlerManager.Instance != null)
        {

            var jsonResult = ServerHandlerManager.Instance.Invoke(messageBase.GetUrl(), messageBase.GetJsonData());

            if (string.IsNullOrEmpty(jsonResult))
            {
                // An empty in-process reply only hides the mask view; no handler runs.
                UIManager.GetUI<MaskViewManager>().Hide();
            }
            else
            {
                //处理返回消息
                try
                {
                    JsonData data = JsonMapper.ToObject(jsonResult);
                    if (data.Keys.Contains("messages"))
                    {
                        PackageMessage packageMessage = new PackageMessage(data);
                        foreach (var msg in packageMessage.messages)
                        {
                            MessageHandlerManager.Instance.InvokeMethod(msg);
                        }
                    }
                    else
                    {
                        CustomMessageBase msg = new CustomMessageBase(data);
                        MessageHandlerManager.Instance.InvokeMethod(msg);
                    }
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                }
            }
            // Ends here so that the network request below is never sent.
            yield break;


        }

        // 序列化请求NetMessage(传入NetMessage类)
        byte[] postData = Encoding.UTF8.GetBytes(messageBase.GetJsonData());

        // 发送WWW请求
        WWW www_instance = new WWW(URL + messageBase.GetUrl(), postData, messageBase.GetHeaders());
        // 连接超时自动退出
        UIManager.GetUI<WarnManager>().ShowUp("正在连接", null);
        TimerControl tCtrl = new TimerControl(10);
        // HttpManager is not a MonoBehaviour, so the timer coroutine runs on the message handler
        // manager; the callback passed here shows a retry prompt whose action reloads scene 0.
        MessageHandlerManager.Instance.StartCoroutine(TimerControl.Timer(tCtrl, null, null, delegate()
        {
            UIManager.GetUI<WarnManager>().ShowUp("网络异常，请重试", new EventDelegate(delegate()
            {
                Application.LoadLevel(0);
            }));
        }));
        
        // 等待请求
        yield return www_instance;
        if (www_instance.error != null)
        {
        }
        else
        {
            // 响应成功,处理内容
            try
            {
                // stop is set only on this success path, before parsing.
                tCtrl.stop = true;
                JsonData data = JsonMapper.ToObject(www_instance.text);
                if (data.Keys.Contains("messages"))
                {
                    PackageMessage packageMessage = new PackageMessage(data);
                    // An exception in any handler ends dispatch of the remaining messages in the
                    // package and is only logged.
                    foreach (var msg in packageMessage.messages)
                    {
                        MessageHandlerManager.Instance.InvokeMethod(msg);
                    }
                }
                else
                {
                    CustomMessageBase msg = new CustomMessageBase(data);
                    MessageHandlerManager.Instance.InvokeMethod(msg);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
