/*
 * Requests task info and reward claims over HTTP and handles the replies, putting task data into
 * CoreDataManager and showing claim results in popups.
 */
using UnityEngine;

/// <summary>
/// 任务消息
/// </summary>
public class TaskMessageHandler : MessageHandlerController
{
	public override void Initialize()
	{
	}

	public override void DeInitialize()
	{
	}

	public static void SendGetTaskInfo()
	{
		// The empty message only carries the task/getInfos route.
		C2S_EmpytMessage msg = new C2S_EmpytMessage("task/getInfos");
		MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(msg));
	}

	/// <summary>
	/// 领取任务奖励
	/// </summary>
	/// <param name="_taskId"></param>
	public static void SendGetReward(int _taskId)
	{
		C2S_GetReward msg = new C2S_GetReward(_taskId);
		MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(msg));
	}

	/// <summary>
	/// 初始化任务信息
	/// </summary>
	[MessageHandlerAttribute(MessageCode.InitTaskInfo)]
	public void TaskInfoInit(CustomMessageBase msg)
	{
		S2C_TaskInfo resultMsg = msg.DeSerialize<S2C_TaskInfo>();

		CoreDataManager.Instance.InitTaskInfo(resultMsg.taskInfos);
	}

	/// <summary>
	/// 任务领取结果
	/// </summary>
	[MessageHandlerAttribute(MessageCode.GetRewardResult)]
	public void RewardResut(CustomMessageBase msg)
	{
		S2C_TaskResult resultMsg = msg.DeSerialize<S2C_TaskResult>();
		// A successful claim asks again for the task list, then shows a popup whose callback
		// reopens TaskAndAchievementUI. A failed claim shows an error popup with no callback.
		if (resultMsg.success)
		{
			//更新信息
			SendGetTaskInfo();
			UIManager.GetUI<WarnManager>().ShowUp("领取成功", new EventDelegate(() => { UIManager.GetUI<TaskAndAchievementUI>().ShowUp(); }));
		}
		else
		{
			UIManager.GetUI<WarnManager>().ShowUp("error", null);
		}
	}
}
