/*
 * Task update carrying an amount of game coins; isOverwrite returns false, overriding the base
 * true.
 */
namespace ServerSimulation
{
    public class TaskGetGameCoinsData : TaskUpdateData
    {
        public int gameCoins;

        public override int getTaskType()
        {
            return TaskConstant.CONDITION_TYPE_GET_GAME_COINS;
        }

        public override bool isOverwrite()
        {
            return false;
        }
    }
}
