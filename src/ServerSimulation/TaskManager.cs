/*
 * Tracks the saved player's task progress against the static task table. Reads build TaskInfo and
 * PlayerTaskInfo objects fresh from the table row plus the matching POTaskData. When no record
 * exists, a task reads as progress 0 and not rewarded. Writes go through getTaskData with create
 * set, which adds a record the first time a task is touched. Each updateTaskX method wraps its
 * value in a typed update object and passes it to updateTask, which selects tasks by condition
 * type and id.
 */
using System.Collections.Generic;

namespace ServerSimulation
{
    /// <summary>
    /// Task progress of the player, kept in POPlayerData.taskDatas: each update reaches the tasks
    /// of its condition type whose conditionId is 0 or the update's id, and a task stops changing
    /// once it is completed.
    /// </summary>
    public class TaskManager
    {
        /// <summary>
        /// Builds a new TaskInfo on every call. An unknown taskId throws from the dictionary
        /// lookup.
        /// </summary>
        public TaskInfo getTaskInfo(int taskId)
        {
            StaticTaskData data = CoreStaticDataManager.instance.m_dicAllStaticTaskData[taskId];
            TaskInfo taskInfo = new TaskInfo(data.preTaskId, data.taskType, data.conditionType, data.conditionId, data.conditionBehaviour, data.conditionValue,
                data.rewardType1, data.rewardId1, data.rewardNum1, data.rewardType2, data.rewardId2, data.rewardNum2);
            taskInfo.setTaskId(taskId);
            return taskInfo;
        }

        /// <summary>
        /// Every task of the table with the player's progress (0 for a task never updated).
        /// </summary>
        public PlayerTaskInfo[] getPlayerTaskInfos(int userId)
        {
            List<PlayerTaskInfo> list = new List<PlayerTaskInfo>();
            foreach (int taskId in CoreStaticDataManager.instance.m_dicAllStaticTaskData.Keys)
            {
                list.Add(getPlayerTaskInfo(userId, taskId));
            }
            return list.ToArray();
        }

        /// <summary>
        /// Reads with create false, so querying a task never adds a save record.
        /// </summary>
        public PlayerTaskInfo getPlayerTaskInfo(int userId, int taskId)
        {
            POTaskData taskData = getTaskData(taskId, false);
            PlayerTaskInfo playerTaskInfo = new PlayerTaskInfo(getTaskInfo(taskId), taskData == null ? 0 : taskData.progress);
            playerTaskInfo.setRewarded(taskData != null && taskData.isReward);
            return playerTaskInfo;
        }

        /// <summary>
        /// Creates the record if it is missing, so a task can be marked rewarded even when it has
        /// no progress entry.
        /// </summary>
        public void setTaskRewarded(int userId, int taskId)
        {
            getTaskData(taskId, true).isReward = true;
        }

        public void updateTaskCompletedLevel(int userId, int levelId)
        {
            // Each completed level adds 1 to tasks whose conditionId is that level or 0.
            updateTask(new TaskCompletedLevel { userId = userId, levelId = levelId }, levelId, 1);
        }

        public void updateTaskGetGameCoins(int userId, int gameCoins)
        {
            // The id passed is 0, so only tasks whose conditionId is 0 receive coin updates.
            updateTask(new TaskGetGameCoinsData { userId = userId, gameCoins = gameCoins }, 0, gameCoins);
        }

        public void updateTaskGetHero(int userId, int roleId)
        {
            updateTask(new TaskGetHeroData { userId = userId, roleId = roleId }, roleId, 1);
        }

        public void updateTaskGetShopCoins(int userId, int shopCoins)
        {
            updateTask(new TaskGetShopCoinsData { userId = userId, shopCoins = shopCoins }, 0, shopCoins);
        }

        public void updateTaskHeroLevel(int userId, int roleId, int level)
        {
            // The hero's level is passed as the value. Whether it replaces or adds to progress
            // depends on the update object's isOverwrite.
            updateTask(new TaskHeroLevelData { userId = userId, roleId = roleId, level = level }, roleId, level);
        }

        public void updateTaskInfinityScore(int userId, int score)
        {
            updateTask(new TaskInfinityScoreCodeData { userId = userId, score = score }, 0, score);
        }

        public void updateTaskVIPLevel(int userId, int vipLevel)
        {
            updateTask(new TaskVIPLevelData { userId = userId, vipLevel = vipLevel }, 0, vipLevel);
        }

        private void updateTask(TaskUpdateData updateData, int id, int value)
        {
            foreach (StaticTaskData data in CoreStaticDataManager.instance.m_dicAllStaticTaskData.Values)
            {
                // A task is skipped unless its conditionType matches the update and its
                // conditionId is 0 or equals id. For example, an update with id 2003 reaches tasks
                // with conditionId 0 or 2003 but not 2004.
                if (data.conditionType != updateData.getTaskType() || (data.conditionId != 0 && data.conditionId != id))
                {
                    continue;
                }
                PlayerTaskInfo playerTaskInfo = getPlayerTaskInfo(updateData.userId, data.taskId);
                // Completed tasks are left untouched, so progress stays at the value that
                // completed them.
                if (playerTaskInfo.getCompleted())
                {
                    continue;
                }
                POTaskData taskData = getTaskData(data.taskId, true);
                // Overwriting updates replace progress and all others add to it. For example,
                // progress 40 plus an additive update of 25 gives 65.
                taskData.progress = updateData.isOverwrite() ? value : taskData.progress + value;
                // targetProgress is copied from the table on every update, so a changed table
                // value takes effect at the next update.
                taskData.targetProgress = data.conditionValue;
            }
        }

        private POTaskData getTaskData(int taskId, bool create)
        {
            POPlayerData player = PersistenceDataManager.Player;
            // A save with no task list gets an empty one here, even on a read with create false.
            if (player.taskDatas == null)
            {
                player.taskDatas = new List<POTaskData>();
            }
            // Linear search by taskId; when records share an id, the first one found wins.
            foreach (POTaskData taskData in player.taskDatas)
            {
                if (taskData.taskId == taskId)
                {
                    return taskData;
                }
            }
            if (!create)
            {
                return null;
            }
            POTaskData newData = new POTaskData();
            newData.taskId = taskId;
            player.taskDatas.Add(newData);
            return newData;
        }
    }
}
