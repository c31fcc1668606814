/*
 * Task update carrying an amount of shop coins; isOverwrite returns false, overriding the base
 * true.
 */
namespace ServerSimulation
{
    public class TaskGetShopCoinsData : TaskUpdateData
    {
        public int shopCoins;

        public override int getTaskType()
        {
            return TaskConstant.CONDITION_TYPE_GET_SHOP_COINS;
        }

        public override bool isOverwrite()
        {
            return false;
        }
    }
}
