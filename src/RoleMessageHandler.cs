/*
 * Sends role level, star and purchase requests over HTTP and handles the server's role replies.
 * Each Send method builds a C2S message and runs HttpManager.ConnectUrl as a coroutine on
 * MessageHandlerManager. Handlers are bound to a MessageCode by attribute, deserialize the payload
 * and pass the result to RoleInfoUI or CoreDataManager.
 */
using UnityEngine;

public class RoleMessageHandler : MessageHandlerController
{
	public override void Initialize()
	{
	}

	public override void DeInitialize()
	{
	}

	#region Send

	//招募，升级，升阶，招募
	public static void SendLevelUp(int roleId)
	{
		// The level, star and buy requests record themselves in HttpManager.lastMessageBase before
		// sending, but SendAllLevel does not.
		C2S_RoleLevelUp msg = new C2S_RoleLevelUp(roleId);
		HttpManager.lastMessageBase = msg;
		MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(msg));
	}
	public static void SendStarUp(int roleId)
	{
		C2S_RoleStarUp msg = new C2S_RoleStarUp(roleId);
		HttpManager.lastMessageBase = msg;
		MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(msg));
	}
	public static void SendRoleBuy(int _id)
	{
		C2S_RoleBuy msg = new C2S_RoleBuy(_id);
		HttpManager.lastMessageBase = msg;
		MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(msg));
	}
	public static void SendAllLevel(int roleId)
	{
		Debug.Log("send...");
		C2S_RoleAllLevel msg = new C2S_RoleAllLevel(roleId);
		MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(msg));
	}

	#endregion

	//服务器响应

	#region 

	/// <summary>
	/// 智能升级成功
	/// </summary>
	[MessageHandlerAttribute(MessageCode.RoleLevelUpSucceed)]
	public void RoleLevelUpSucceed(CustomMessageBase msg)
	{
		// The message body is not read, and RoleInfoUI is only told the level-up succeeded.
		UIManager.GetUI<RoleInfoUI>().LevelUpSuccess();
	}

	/// <summary>
	/// 星级升级成功
	/// </summary>
	[MessageHandlerAttribute(MessageCode.RoleStarLevelUpSucceed)]
	public void RoleStarLevelUpSucceed(CustomMessageBase msg)
	{
		UIManager.GetUI<RoleInfoUI>().StarUpSuccess();
	}

	[MessageHandlerAttribute(MessageCode.RolesAllLevel)]
	public void RolesAllLevelSucceed(CustomMessageBase msg)
	{
		S2C_ResultCode resultMsg = msg.DeSerialize<S2C_ResultCode>();
		// The server's result code goes to RoleInfoUI unchanged.
		UIManager.GetUI<RoleInfoUI>().AllLevelSuccess(resultMsg.resultCode);
	}

	[MessageHandlerAttribute(MessageCode.RolesAllLevelTest)]
	public void RolesAllLevelTest(CustomMessageBase msg)
	{
		S2C_ResultCode resultMsg = msg.DeSerialize<S2C_ResultCode>();
	}

	/// <summary>
	/// 智能升级失败
	/// </summary>
	[MessageHandlerAttribute(MessageCode.RoleLevelUpFail)]
	public void RoleLevelUpFail(CustomMessageBase msg)
	{
		// The fail handlers, like the test handler, deserialize the result code and do nothing
		// more.
		S2C_ResultCode resultMsg = msg.DeSerialize<S2C_ResultCode>();
	}

	/// <summary>
	/// 星级升级失败
	/// </summary>
	[MessageHandlerAttribute(MessageCode.RoleStarUpFail)]
	public void RoleStarUpFail(CustomMessageBase msg)
	{
		S2C_ResultCode resultMsg = msg.DeSerialize<S2C_ResultCode>();
	}

	/// <summary>
	/// 招募
	/// </summary>
	[MessageHandlerAttribute(MessageCode.RecruitRole)]
	public void RecruitRole(CustomMessageBase msg)
	{
		S2C_RoleRecruit resultMsg = msg.DeSerialize<S2C_RoleRecruit>();
		// Code 1000 shows the success popup, whose callback calls BuySucced. Code 1001 shows the
		// failure popup with an empty callback, and any other code shows nothing.
		switch (resultMsg.resultCode)
		{
			case 1001:
				UIManager.GetUI<WarnManager>().ShowUp("招募失败", new EventDelegate(() => { }));
				break;
			case 1000:
				UIManager.GetUI<WarnManager>().ShowUp("招募成功", new EventDelegate(() => { UIManager.GetUI<RoleInfoUI>().BuySucced(); }));
				break;
			default:
				break;
		}
	}

	#endregion

	#region  Response

	/// <summary>
	/// 更新角色信息
	/// </summary>
	[MessageHandlerAttribute(MessageCode.UpdateRoleInfo)]
	public void UpdateRoleInfo(CustomMessageBase msg)
	{
		S2C_RoleUpdate updateMsg = msg.DeSerialize<S2C_RoleUpdate>();
		// Role data updates go to CoreDataManager, not to the UI.
		CoreDataManager.Instance.UpdateRoleUpdate(updateMsg);
	}

	[MessageHandlerAttribute(MessageCode.UpdateRoleAfterStarUp)]
	public void UpdateRoleAfterStarUp(CustomMessageBase msg)
	{
		S2C_RoleUpdateById updateMsg = msg.DeSerialize<S2C_RoleUpdateById>();
		CoreDataManager.Instance.UpdateRoleById(updateMsg);
	}
	#endregion
}
