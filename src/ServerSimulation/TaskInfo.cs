/*
 * Holds one task definition: its id, a preceding task id, its type, a condition made of type, id,
 * comparison behaviour and target value, and two rewards each given as type, id and count. It is a
 * plain data holder with a getter and setter per field. PlayerTaskInfo reads the condition value
 * as its progress target and the behaviour to decide completion.
 */
namespace ServerSimulation
{
    public class TaskInfo
    {
        private int taskId;

        private int preTaskId;

        private int taskType;

        private int conditionType;

        private int conditionId;

        /// <summary>
        /// Compared against the TaskConstant CONDITION_BEHAVIOUR values in
        /// PlayerTaskInfo.getCompleted to choose how progress is measured against conditionValue.
        /// </summary>
        private int conditionBehaviour;

        /// <summary>
        /// Copied into a PlayerTaskInfo's target when one is built from this task, so changing it
        /// later does not alter existing progress records.
        /// </summary>
        private int conditionValue;

        /// <summary>
        /// The first reward is described by type, id and count together; the second reward uses the
        /// same three-field layout.
        /// </summary>
        private int rewardType1;

        private int rewardId1;

        private int rewardNum1;

        private int rewardType2;

        private int rewardId2;

        private int rewardNum2;

        /// <summary>
        /// Leaves every field 0; callers fill it through the setters.
        /// </summary>
        public TaskInfo()
        {
        }

        /// <summary>
        /// Sets every field except taskId, which needs a separate setTaskId call and otherwise
        /// stays 0.
        /// </summary>
        public TaskInfo(int preTaskId, int taskType, int conditionType, int conditionId, int conditionBehaviour, int conditionValue, int rewardType1, int rewardId1, int rewardNum1, int rewardType2, int rewardId2, int rewardNum2)
        {
            this.preTaskId = preTaskId;
            this.taskType = taskType;
            this.conditionType = conditionType;
            this.conditionId = conditionId;
            this.conditionBehaviour = conditionBehaviour;
            this.conditionValue = conditionValue;
            this.rewardType1 = rewardType1;
            this.rewardId1 = rewardId1;
            this.rewardNum1 = rewardNum1;
            this.rewardType2 = rewardType2;
            this.rewardId2 = rewardId2;
            this.rewardNum2 = rewardNum2;
        }

        public int getTaskId()
        {
            return this.taskId;
        }

        public void setTaskId(int taskId)
        {
            this.taskId = taskId;
        }

        public int getPreTaskId()
        {
            return this.preTaskId;
        }

        public void setPreTaskId(int preTaskId)
        {
            this.preTaskId = preTaskId;
        }

        public int getTaskType()
        {
            return this.taskType;
        }

        public void setTaskType(int taskType)
        {
            this.taskType = taskType;
        }

        public int getConditionType()
        {
            return this.conditionType;
        }

        public void setConditionType(int conditionType)
        {
            this.conditionType = conditionType;
        }

        public int getConditionId()
        {
            return this.conditionId;
        }

        public void setConditionId(int conditionId)
        {
            this.conditionId = conditionId;
        }

        public int getConditionBehaviour()
        {
            return this.conditionBehaviour;
        }

        public void setConditionBehaviour(int conditionBehaviour)
        {
            this.conditionBehaviour = conditionBehaviour;
        }

        public int getConditionValue()
        {
            return this.conditionValue;
        }

        public void setConditionValue(int conditionValue)
        {
            this.conditionValue = conditionValue;
        }

        public int getRewardType1()
        {
            return this.rewardType1;
        }

        public void setRewardType1(int rewardType1)
        {
            this.rewardType1 = rewardType1;
        }

        public int getRewardId1()
        {
            return this.rewardId1;
        }

        public void setRewardId1(int rewardId1)
        {
            this.rewardId1 = rewardId1;
        }

        public int getRewardNum1()
        {
            return this.rewardNum1;
        }

        public void setRewardNum1(int rewardNum1)
        {
            this.rewardNum1 = rewardNum1;
        }

        public int getRewardType2()
        {
            return this.rewardType2;
        }

        public void setRewardType2(int rewardType2)
        {
            this.rewardType2 = rewardType2;
        }

        public int getRewardId2()
        {
            return this.rewardId2;
        }

        public void setRewardId2(int rewardId2)
        {
            this.rewardId2 = rewardId2;
        }

        public int getRewardNum2()
        {
            return this.rewardNum2;
        }

        public void setRewardNum2(int rewardNum2)
        {
            this.rewardNum2 = rewardNum2;
        }
    }
}
