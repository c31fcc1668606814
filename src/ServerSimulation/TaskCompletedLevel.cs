/*
 * Task update carrying a completed level id; isOverwrite returns false, unlike the base default of
 * true.
 */
namespace ServerSimulation
{
    public class TaskCompletedLevel : TaskUpdateData
    {
        public int levelId;

        public override int getTaskType()
        {
            return TaskConstant.CONDITION_TYPE_COMPLETE_LEVEL;
        }

        public override bool isOverwrite()
        {
            return false;
        }
    }
}
