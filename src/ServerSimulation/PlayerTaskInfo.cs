/*
 * Tracks one player's progress toward a task's condition and whether its reward was taken. The
 * target comes from the TaskInfo's condition value at construction, and getCompleted compares
 * progress against it using the TaskInfo's condition behaviour; the accessors let callers change
 * progress, target, task and reward flag.
 */
namespace ServerSimulation
{
    public class PlayerTaskInfo
    {
        private TaskInfo taskInfo;

        private int progress;

        private int targetProgress;

        private bool rewarded;

        /// <summary>
        /// Leaves taskInfo null, so getCompleted returns false until setTaskInfo is called.
        /// </summary>
        public PlayerTaskInfo()
        {
        }

        public PlayerTaskInfo(TaskInfo taskInfo, int progress)
        {
            this.taskInfo = taskInfo;
            this.progress = progress;
            // The target is copied once; later changes to the TaskInfo's condition value do not
            // reach it, only setTargetProgress does.
            this.targetProgress = taskInfo.getConditionValue();
        }

        public bool isRewarded()
        {
            return this.rewarded;
        }

        public void setRewarded(bool rewarded)
        {
            this.rewarded = rewarded;
        }

        public bool getCompleted()
        {
            if (this.taskInfo == null)
            {
                return false;
            }
            // Each behaviour maps to one comparison; for example with target 10 and progress 12,
            // EQUAL_GREATER_THAN and GREATER_THAN complete but EQUAL does not.
            if (this.taskInfo.getConditionBehaviour() == TaskConstant.CONDITION_BEHAVIOUR_EQUAL)
            {
                return this.progress == this.targetProgress;
            }
            if (this.taskInfo.getConditionBehaviour() == TaskConstant.CONDITION_BEHAVIOUR_EQUAL_GREATER_THAN)
            {
                return this.progress >= this.targetProgress;
            }
            if (this.taskInfo.getConditionBehaviour() == TaskConstant.CONDITION_BEHAVIOUR_EQUAL_LESS_THAN)
            {
                return this.progress <= this.targetProgress;
            }
            if (this.taskInfo.getConditionBehaviour() == TaskConstant.CONDITION_BEHAVIOUR_GREATER_THAN)
            {
                return this.progress > this.targetProgress;
            }
            // Any behaviour value not matched above counts as not completed.
            return this.taskInfo.getConditionBehaviour() == TaskConstant.CONDITION_BEHAVIOUR_LESS_THAN && this.progress < this.targetProgress;
        }

        public TaskInfo getTaskInfo()
        {
            return this.taskInfo;
        }

        public void setTaskInfo(TaskInfo taskInfo)
        {
            this.taskInfo = taskInfo;
        }

        public int getProgress()
        {
            return this.progress;
        }

        public void setProgress(int progress)
        {
            this.progress = progress;
        }

        public int getTargetProgress()
        {
            return this.targetProgress;
        }

        public void setTargetProgress(int targetProgress)
        {
            this.targetProgress = targetProgress;
        }
    }
}
