/*
 * Task update carrying a score, with levelId starting at 2 unless the caller sets it.
 */
namespace ServerSimulation
{
    public class TaskInfinityScoreCodeData : TaskUpdateData
    {
        public int score;

        public int levelId = 2;

        public override int getTaskType()
        {
            return TaskConstant.CONDITION_TYPE_INFINITY_SCORE;
        }
    }
}
