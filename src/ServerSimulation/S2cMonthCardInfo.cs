namespace ServerSimulation
{
    /// <summary>
    /// Month card state, read by the client as S2C_MonthCardInfo: result = energy cans given in
    /// this reply (-1 none), leftReward and leftDay = days of daily cans left.
    /// </summary>
    public class S2cMonthCardInfo
    {
        public int result;
        public int leftReward;
        public int leftDay;

        public S2cMonthCardInfo(int result, int leftDays)
        {
            this.result = result;
            this.leftReward = leftDays;
            this.leftDay = leftDays;
        }
    }
}
