/*
 * Requests VIP info and VIP package claims over HTTP and handles the replies, storing VIP data in
 * CoreDataManager and confirming a claimed package in a popup.
 */
using UnityEngine;

public class VIPMessageHandler : MessageHandlerController
{
	public override void Initialize()
	{
	}

	public override void DeInitialize()
	{
	}

	/// <summary>
	/// 请求VIP信息
	/// </summary>
	public static void SendGetVipInfo()
	{
		C2S_EmpytMessage msg = new C2S_EmpytMessage("vip/getInfos");
		MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(msg));
	}

	public static void SendGetVipPackage(int _level)
	{
		C2S_VipGet msg = new C2S_VipGet(_level);
		MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(msg));
	}

	[MessageHandlerAttribute(MessageCode.VIPInfo)]
	public void GetVipInfo(CustomMessageBase msg)
	{
		S2C_VipInfo resultMsg = msg.DeSerialize<S2C_VipInfo>();
		CoreDataManager.Instance.InitVipInfo(resultMsg.vipinfos);
	}

	[MessageHandlerAttribute(MessageCode.GetVipPackageSucces)]
	public void GetVipSucces(CustomMessageBase msg)
	{
		// The message body is not read, and the popup's callback tells VipViewUI the package was
		// claimed.
		UIManager.GetUI<WarnManager>().ShowUp("领取礼包成功", new EventDelegate(() => { UIManager.GetUI<VipViewUI>().GetVipPackageSucces(); }));
	}

	/// <summary>
	/// 更新VIP信息
	/// </summary>
	[MessageHandlerAttribute(MessageCode.VipPackageInfo)]
	public void GetVipPackageInfo(CustomMessageBase msg)
	{
		S2C_VipPackage resultMsg = msg.DeSerialize<S2C_VipPackage>();
		// Package data from the server is handed to CoreDataManager through UpdateVipPackageInfo.
		CoreDataManager.Instance.UpdateVipPackageInfo(resultMsg.resultVIP);
	}
}
