/*
 * Task update carrying a ranking level, with levelId starting at 2 unless the caller sets it.
 */
namespace ServerSimulation
{
    public class TaskRankingListData : TaskUpdateData
    {
        public int rankLevel;

        public int levelId = 2;

        public override int getTaskType()
        {
            return TaskConstant.CONDITION_TYPE_RANKING_LIST;
        }
    }
}
