/*
 * Base class for outgoing requests: each message supplies a relative URL, a JSON body and HTTP
 * headers, which HttpManager combines into one request. The headers are filled once, at
 * construction, from the shared device id and token.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 客户端发送消息的基类
/// </summary>
public abstract class C2SMessageBase
{
    private Dictionary<string, string> headers;

    public C2SMessageBase()
    {
        // 预先加上其他默认的headers
        headers = new Dictionary<string, string>()
        {
            {"Content-Type", "application/json"},
            {"udid", CoreDataManager.Instance.UDID.ToString()},
            {"token", CoreDataManager.Instance.Token},
        };
    }

    /// <summary>
    /// LitJson writes public fields and properties, so a subclass defines the request body by
    /// declaring public members, and the private headers are left out of it.
    /// </summary>
    public virtual string GetJsonData()
    {
        return JsonMapper.ToJson(this);
    }

    public virtual string GetUrl()
    {
        return string.Empty;
    }

    public virtual Dictionary<string, string> GetHeaders()
    {
        return headers;
    }
}

public class C2S_EmpytMessage : C2SMessageBase
{
    private string url;

    public C2S_EmpytMessage(string url)
    {
        // Saves the URL in shared static state and keeps this instance's own copy for GetUrl.
        HttpURL.emptyURL = url;
        this.url = url;
    }

    public override string GetJsonData()
    {
        return base.GetJsonData();
    }

    public override string GetUrl()
    {
        return url;
    }
}


/// <summary>
/// 玩家充值结果
/// </summary>
public class S2C_ResultCode
{
    public ushort resultCode;

}
