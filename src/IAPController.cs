/*
 * Drives in-app payment and platform services through the Android activity. Awake keeps one
 * persistent instance, fetches the current activity from UnityPlayer, and starts Umeng analytics
 * and the switch download. A purchase runs Pay, then ShowPayWindow, then the native pay call, and
 * comes back as a string into onPayResult. On success, onPayResult sends the server purchase
 * request and, once that finishes, any follow-up message given to Pay. Product data sits in
 * parallel arrays indexed 0 to 9, reached from numeric product ids through the dictionaries, while
 * payFailureAction and paySuccessSendMessage hold the one pending purchase between call and
 * callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Umeng;

public class IAPController : MonoBehaviour
{
    private string m_channelName = string.Empty;
    private string m_umengAppKey = string.Empty;

    private static IAPController _instance;
    /// <summary>
    /// Set by Exit and read by onExitResult.
    /// </summary>
    private Action<bool> quitAction;
    public Action payFailureAction;
    private AndroidJavaClass jarc;
    /// <summary>
    /// The current Android activity, fetched in Awake. Every native call in this class except
    /// getImsi and getIccid goes through it.
    /// </summary>
    private AndroidJavaObject jaro;

    /// <summary>
    /// The four arrays are parallel: one index gives a product's money amount, EC value for the
    /// Umeng pay event, product id string and display name. For example, index 7 is product "50002"
    /// with money 15 and EC 0. Keep their order aligned when adding a product.
    /// </summary>
    double[] indexToMoney = new double[] { 2, 6, 18, 30, 25, 0.1, 1f, 15f, 29f, 18f };
    double[] indexToEC = new double[] { 20, 63, 197, 355, 250, 0, 0, 0, 0, 0 };
    string[] indexToProductId = new string[] { "10003", "10004", "10002", "10005", "10001", "60001", "50001","50002","50003","50004"  };
    string[] indexToProductName = new string[] { "20能量瓶", "63能量瓶", "197能量瓶", "355能量瓶", "月度礼包", "每日首次复活", "1元每日超值礼包", "15元超值材料礼包", "29元英雄冲刺大礼包", "喵女（英雄）" };

    /// <summary>
    /// These maps form a lookup chain: product id string to server id, server id to request path,
    /// and numeric id to array index. Every product must appear in all three with matching keys, or
    /// the lookups in Pay, BuyReborn and onPayResult throw KeyNotFoundException.
    /// </summary>
    Dictionary<string, int> productIdToServerId = new Dictionary<string, int>() { { "10003", 10003 }, { "10004", 10004 }, { "10002", 10002 }, { "10005", 10005 }, { "10001", 10001 }, { "60001", 60001 }, { "50001", 50001 }, { "50002", 50002 }, { "50003", 50003 }, { "50004", 50004 } };
    Dictionary<int, string> serverIdToServerUrl = new Dictionary<int, string>() { { 10003, "mall/charge" }, { 10004, "mall/charge" }, { 10002, "mall/charge" }, { 10005, "mall/charge" }, { 10001, "mall/buyMonthCard" }, { 60001, "mall/buyReBorn" }, { 50001, "mall/buyByRMB" }, { 50002, "mall/buyByRMB" }, { 50003, "mall/buyByRMB" }, { 50004, "mall/buyByRMB" } };
    Dictionary<int, int> clientProductIdToProductIndex = new Dictionary<int, int>() { { 10003, 0 }, { 10004, 1 }, { 10002, 2 }, { 10005, 3 }, { 10001, 4 }, { 60001, 5 }, { 50001, 6 }, { 50002, 7 }, { 50003, 8 }, { 50004, 9 } };

    /// <summary>
    /// An optional message sent after the server purchase request ends. It is cleared after sending
    /// and on both failure paths in onPayResult.
    /// </summary>
    public C2SMessageBase paySuccessSendMessage;

    /// <summary>
    /// 游戏ID
    /// </summary>
    public string gameId
    {
        get
        {
            return "YOUR_GAME_ID";
        }
    }

    /// <summary>
    /// 渠道ID
    /// </summary>
    public string channel
    {
        get
        {
            return "YOUR_CHANNEL_ID";
        }
    }
    /// <summary>
    /// 渠道名
    /// </summary>
    public string channelName
    {
        get
        {
            // Falls back to a fixed name when setChannelName stored an empty string after a failed
            // native call.
            if (m_channelName != string.Empty)
            {
                return m_channelName;
            }
            else
            {
                return "测试";
            }
        }
    }

    /// <summary>
    /// 当前版本号
    /// </summary>
    public string version
    {
        get
        {
            // Comes from GetBundleVersion, so it reads "5" when the native call fails.
            // IAPSwitchAnalysis compares this string with the shield version.
            return GetBundleVersion().ToString();

        }
    }

    public string umengAppKey
    {
        get
        {
            if (m_umengAppKey != string.Empty)
            {
                return m_umengAppKey;
            }
            else
            {
                return "YOUR_UMENG_APP_KEY";
            }
            
        }
    }

    public static IAPController instance
    {
        get
        {
            // Lazy lookup: an existing component in the scene is reused; otherwise a new
            // GameObject carrying one is created, and its Awake then registers it.
            if (_instance == null)
            {
                _instance = FindObjectOfType<IAPController>();

                if (_instance == null)
                {
                    _instance = new GameObject("IAPController").AddComponent<IAPController>();
                }
            }

            return _instance;
        }
    }

    private void Awake()
    {
        // A second instance destroys its own GameObject and returns, so only the first survives
        // scene loads.
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }

        _instance = this;
        DontDestroyOnLoad(this.gameObject);

        gameObject.name = "IAPController";

        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            jaro = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }

        // 初始化Umeng
        setUmengAppKey();
        setChannelName();
        // The key and channel are read from the activity first; the properties return fixed
        // defaults when those calls failed.
        Umeng.Analytics.StartWithAppKeyAndChannelId(this.umengAppKey, this.channelName);
        Umeng.Analytics.SetLogEnabled(false);
        Umeng.Analytics.SetOnlineDebug(false);
        Umeng.Analytics.UpdateOnlineConfig();
        // Starts the switch download, which calls back into this instance for the game id,
        // channel, IMSI and ICCID.
        StartCoroutine(IAPSwitchAnalysis.Instance.GetSwitchState());

    }

    /// <summary>
    /// 支付失败执行的方法
    /// </summary>
    /// <param name="str"></param>
    public void PayFailure(string str = "购买失败！")
    {
        // Hides the mask shown by Pay. The notice's callback then restores timeScale, which
        // ShowPayWindow set to 0, and runs the pending failure action at most once.
        UIManager.GetUI<MaskViewManager>().Hide();
        UIManager.GetUI<WarnManager>().ShowUpNoClose(str, new EventDelegate(() =>
        {
            Time.timeScale = 1f;

            if (payFailureAction != null)
            {
                payFailureAction.Invoke();
                payFailureAction = null;
            }
        }));
    }

    /// <summary>
    /// 生成支付订单号
    /// </summary>
    /// <returns></returns>
    private string BuildCPOrderId()
    {
        // Fourteen characters of local time (two-digit year through hundredths of a second, with
        // the hour on a 12-hour clock), followed by the device identifier.
        string str = System.DateTime.Now.ToString("yyMMddhhmmssff");
        return str + SystemInfo.deviceUniqueIdentifier;
    }

    /// <summary>
    /// Runs and clears any pending failure action without showing a notice or changing timeScale.
    /// </summary>
    public void CancelPay()
    {
        if (payFailureAction != null)
        {
            payFailureAction.Invoke();
            payFailureAction = null;
        }
    }

    public void Pay(int productId, C2SMessageBase _paySuccessSendMessage)
    {
        // Reuses the failure action already stored, so a callback parked earlier, for example by
        // BuyReliveSucced, survives into this purchase.
        Pay(productId, payFailureAction, _paySuccessSendMessage);
    }

    public void Pay(int productId, Action _payFailureAction = null, C2SMessageBase _paySuccessSendMessage = null)
    {
        UIManager.GetUI<MaskViewManager>().ShowUp();
        // Overwrites any earlier pending action and follow-up, so only one purchase is tracked at
        // a time. An unknown productId throws at the dictionary lookup after the mask is already
        // shown.
        payFailureAction = _payFailureAction;
        paySuccessSendMessage = _paySuccessSendMessage;
        ShowPayWindow(clientProductIdToProductIndex[productId]);
    }

    /// <summary>
    /// 显示支付窗口
    /// </summary>
    /// <param name="index">IAP物品索引</param>
    private void ShowPayWindow(int index)
    {
        ShowPayWindow(indexToProductId[index], indexToProductName[index], BuildCPOrderId());
    }

    /// <summary>
    /// 调用支付接口
    /// </summary>
    /// <param name="productId">支付代码</param>
    /// <param name="productName">支付物品名称</param>
    /// <param name="cporderId">自定义订单ID</param>
    private void ShowPayWindow(string productId, string productName, string cporderId)
    {
        

        // Pauses the game while the native window is up. onPayResult resumes it for some products,
        // and PayFailure's notice resumes it on failure.
        Time.timeScale = 0f;

        jaro.Call("pay", productId, productName, cporderId);
    }



    /// <summary>
    /// Skips the native payment window and sends the relive purchase for 60001 straight to the
    /// server at its mapped path, also storing it as HttpManager.lastMessageBase.
    /// </summary>
    public void BuyReborn(Action _payFailureAction = null)
    {
        payFailureAction = _payFailureAction;
        int serverId = productIdToServerId["60001"];
        var c2sBuy = new C2SBuyByRMB(serverId, serverIdToServerUrl[serverId]);
        HttpManager.lastMessageBase = c2sBuy;
        MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(c2sBuy));
    }


    /// <summary>
    /// A request whose URL is chosen per instance: GetUrl returns the path given at construction,
    /// so one type serves every product endpoint.
    /// </summary>
    public class C2SBuyByRMB : C2SMessageBase
    {
        public int id;
        public string url;

        public C2SBuyByRMB(int _id, string _url)
        {
            id = _id;
            url = _url;
        }

        public override string GetUrl()
        {
            return url;
        }
    }

    /// <summary>
    /// 支付回调
    /// </summary>
    /// <param name="result">结果</param>
    public void onPayResult(string result)
    {
        UIManager.GetUI<MaskViewManager>().Hide();
        // Expects exactly five '&'-separated fields: product id at 0, the success marker at 3
        // (compared with "1") and a description at 4. Fields 1 and 2 are not read, and any other
        // field count is treated as a failure.
        string[] info = result.Split('&');

        if (info.Length == 5)
        {
            string productId = info[0];
            string cporderId = info[3];
            string desc = info[4];
            // Only these products resume timeScale here; for the others it stays 0 after a
            // successful payment.
            if (productId == "10001" || productId == "50001" || productId == "50002" || productId == "50003" || productId == "50004")
            {
                Time.timeScale = 1f;
            }

            // Any value other than "1" is a failure: the follow-up message is dropped and desc
            // becomes the notice text.
            if (cporderId != "1")
            {
                paySuccessSendMessage = null;
                PayFailure(desc);
            }
            else
            {
                // For example, "50002" gives server id 50002, the buy-by-RMB path and, below,
                // index 7, so the analytics event reports 15 and 0. An id missing from
                // productIdToServerId throws here, outside the try.
                int serverId = productIdToServerId[productId];
                var c2sBuy = new C2SBuyByRMB(serverId, serverIdToServerUrl[serverId]);
                MessageHandlerManager.Instance.StartCoroutine(PaySuccess(c2sBuy));

                // An analytics failure is only logged, so it cannot stop the purchase request
                // already started.
                try
                {
                    int index = clientProductIdToProductIndex[serverId];
                    Umeng.GA.Pay(indexToMoney[index], Umeng.GA.PaySource.Source9, indexToEC[index]);
                }
                catch (Exception exc)
                {
                    Debug.Log(exc.Message);
                }
                // Success clears the failure action so a later PayFailure or CancelPay cannot run
                // it.
                payFailureAction = null;


            }

        }
        else
        {
            paySuccessSendMessage = null;
            PayFailure();
        }
    }

    private IEnumerator PaySuccess(C2SMessageBase msg)
    {
        // Waiting on the inner coroutine makes the follow-up go out only after the purchase
        // request has ended. The request's result is not checked here.
        yield return MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(msg));

        // The field is read only when the first request ends, so a Pay call made in the meantime
        // would replace the follow-up that gets sent.
        if (paySuccessSendMessage != null)
        {
            MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(paySuccessSendMessage));
            paySuccessSendMessage = null;
        }
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    /// <param name="_quitAction">退出执行的事件</param>
    public void Exit(Action<bool> _quitAction = null)
    {
        quitAction = _quitAction;
        jaro.Call("onExit");
    }

    /// <summary>
    /// 退出回调函数
    /// </summary>
    /// <param name="result"></param>
    public void onExitResult(string result)
    {
        bool isSure = false;
        // An unparsable result leaves isSure false. When a quit action exists, that action decides
        // what to do and the application is not quit here; without one, a true result quits.
        bool.TryParse(result, out isSure);
        if (quitAction != null)
        {
            quitAction(isSure);
        }

        if (isSure && quitAction == null)
        {
            Application.Quit();
        }
    }

    public void setUmengAppKey()
    {
        try
        {
            // On failure the field is set to empty, so umengAppKey falls back to its default; the
            // exception is discarded.
            m_umengAppKey = jaro.Call<string>("getUmengKey");
        }
        catch (System.Exception e)
        {
            m_umengAppKey = string.Empty;
        }
    }

    public void setChannelName()
    {
        try
        {
            m_channelName = jaro.Call<string>("getUmengChannel");
        }
        catch (System.Exception e)
        {
            m_channelName = string.Empty;
        }
    }

    /// <summary>
    /// 获取当前版本号
    /// </summary>
    /// <returns></returns>
    public int GetBundleVersion()
    {
        try
        {
            // Returns 5 when the native call throws, after logging the error.
            return jaro.Call<int>("getBundleID");
        }
        catch (Exception e)
        {
             Debug.LogError(e.Message);
        }
        return 5;
    }

    /// <summary>
    /// 关于
    /// </summary>
    /// <returns></returns>
    public string GetAbout()
    {
        string endPro = "示例游戏平台";
        try
        {
            endPro = jaro.Call<string>("getCompanyName");
        }
        catch (Exception)
        {
            endPro = "示例游戏平台";
        }
        string concatStr = "游戏名称：动漫英雄大作战" + "\n\n" +
                              "游戏类型：移动射击" + "\n\n" +
                              "客服电话：400-000-0000" + "\n\n";
        return concatStr;
    }

    public string getPhoneNum()
    {
        try
        {
            // Returns an empty string when the native call fails.
            return jaro.Call<string>("getPhoneNum");
        }
        catch
        {
            
        }
        return String.Empty;
    }

    public void CallPhone()
    {
        try
        {
            jaro.Call("onCallPhone");
        }
        catch
        {
        }
    }

    public bool getIsExit()
    {
        try
        {
            return jaro.Call<bool>("getIsExit");
        }
        catch
        {
        }
        // Returns true when the native call throws.
        return true;

    }

    /// <summary>
    /// This setter and the two below forward switch values parsed by IAPSwitchAnalysis to the
    /// activity; native errors are ignored.
    /// </summary>
    public void SetDoublePay(int isDouble)
    {
        try
        {
            jaro.Call("isDoublePay", isDouble);
        }
        catch
        {
        }
    }

    /// <summary>
    /// 是否使用短代
    /// </summary>
    /// <param name="isSms">是否使用短代</param>
    public void SetSms(int isSms)
    {
        try
        {
            jaro.Call("isSms",isSms);
        }
        catch
        {
        }
    }

    /// <summary>
    /// 设定短代类型
    /// </summary>
    /// <param name="smsType">短代类型</param>
    public void SetSmsType(int smsType)
    {
        try
        {
            jaro.Call("isSmsPay",smsType);
        }
        catch
        {
        }
    }

    /// <summary>
    /// 获取唯一标识设备的IMSI码
    /// </summary>
    /// <returns></returns>
    public string getImsi()
    {
        // Uses a static helper class instead of jaro, so it does not depend on Awake having stored
        // the activity. IAPSwitchAnalysis uses it to build its request.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.umeng.onlineconfig.UnityMethodHelper"))
        {
            return jc.CallStatic<string>("getImsi");
        }

    }

    /// <summary>
    /// 获取ICCID
    /// </summary>
    /// <returns></returns>
    public string getIccid()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.umeng.onlineconfig.UnityMethodHelper"))
        {
            return jc.CallStatic<string>("getIccid");
        }

    }


    public void ShowMoreGame()
    {
        jaro.Call("showMoreGames");
    }
}
