/*
 * Task update carrying a gained role id, keeping the base overwrite behaviour.
 */
namespace ServerSimulation
{
    public class TaskGetHeroData : TaskUpdateData
    {
        public int roleId;

        public override int getTaskType()
        {
            return TaskConstant.CONDITION_TYPE_GET_HERO;
        }
    }
}
