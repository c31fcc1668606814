/*
 * Task update carrying a VIP level, keeping the base overwrite behaviour.
 */
namespace ServerSimulation
{
    public class TaskVIPLevelData : TaskUpdateData
    {
        public int vipLevel;

        public override int getTaskType()
        {
            return TaskConstant.CONDITION_TYPE_VIP_LEVEL;
        }
    }
}
