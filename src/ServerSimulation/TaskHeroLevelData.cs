/*
 * Task update carrying a role id and that role's level, keeping the base overwrite behaviour.
 */
namespace ServerSimulation
{
    public class TaskHeroLevelData : TaskUpdateData
    {
        public int roleId;

        public int level;

        public override int getTaskType()
        {
            return TaskConstant.CONDITION_TYPE_HERO_LEVEL;
        }
    }
}
