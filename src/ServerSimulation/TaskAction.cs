/*
 * Serves the two task routes. getInfos lists the tasks the player can currently see. get pays out
 * one finished task, marking it rewarded and adding its rewards to the same reply package. Both
 * routes read and write the saved player's task records through TaskManager.
 */
using System.Collections.Generic;
using LitJson;

namespace ServerSimulation
{
    /// <summary>
    /// Daily tasks and achievements: the open ones with their progress, and each reward once.
    /// </summary>
    public class TaskAction : ServerHandlerController
    {
        /// <summary>
        /// Tasks (type 1) and achievements (type 2) not yet rewarded whose previous task is
        /// rewarded; a completed task reports its target as its progress.
        /// </summary>
        [ServerHandler("task/getInfos")]
        public string getInfos(string param)
        {
            TaskManager taskManager = ParkourManager.getTaskManager();
            S2cTaskInfos taskInfos = new S2cTaskInfos();
            foreach (PlayerTaskInfo task in taskManager.getPlayerTaskInfos(udid))
            {
                TaskInfo info = task.getTaskInfo();
                // A task is open when it has no previous task (id 0 or below) or when that
                // previous task's reward has been taken. For example, preTaskId 0 is always open,
                // while preTaskId 101 waits until task 101 is rewarded.
                bool open = info.getPreTaskId() <= 0 || taskManager.getPlayerTaskInfo(udid, info.getPreTaskId()).isRewarded();
                // Types above 2 are dropped, so only tasks and achievements reach the client.
                if (task.isRewarded() || !open || info.getTaskType() > 2)
                {
                    continue;
                }
                // Once a task counts as completed, its target is shown instead of the stored
                // progress.
                taskInfos.taskInfos.Add(new BackTask { taskId = info.getTaskId(), progress = task.getCompleted() ? task.getTargetProgress() : task.getProgress(), targetProgress = task.getTargetProgress() });
            }
            return JsonMapper.ToJson(new PackageMessage(new MessageBase(MessageType.TASK_INFO, taskInfos)));
        }

        [ServerHandler("task/get")]
        public string get(string param)
        {
            // The body must be JSON carrying an integer taskId. A missing or non-integer value
            // makes this read throw.
            int taskId = (int)JsonMapper.ToObject(param)["taskId"];
            PackageMessage packageMessage = new PackageMessage();
            PlayerTaskInfo task = ParkourManager.getTaskManager().getPlayerTaskInfo(udid, taskId);
            S2cTaskResult result = new S2cTaskResult();
            result.taskId = taskId;
            // Success needs a completed task whose reward is not yet taken. A repeated claim of
            // the same task fails and returns only the result message.
            result.success = task.getCompleted() && !task.isRewarded();
            if (result.success)
            {
                TaskInfo info = task.getTaskInfo();
                List<UpdateItemData.ItemData> rewards = new List<UpdateItemData.ItemData>();
                rewards.Add(new UpdateItemData.ItemData(info.getRewardType1(), info.getRewardId1(), info.getRewardNum1()));
                // The first reward is always added. The second is skipped when its type is 0.
                if (info.getRewardType2() != 0)
                {
                    rewards.Add(new UpdateItemData.ItemData(info.getRewardType2(), info.getRewardId2(), info.getRewardNum2()));
                }
                // The task is marked rewarded before addRewards runs. addRewards is handed
                // packageMessage, so any messages it adds come before TASK_REWARD.
                ParkourManager.getTaskManager().setTaskRewarded(udid, taskId);
                ParkourManager.getPlayerManager().addRewards(PersistenceDataManager.Player, rewards, packageMessage);
            }
            packageMessage.addMessage(new MessageBase(MessageType.TASK_REWARD, result));
            return JsonMapper.ToJson(packageMessage);
        }
    }
}
