namespace ServerSimulation
{
    /// <summary>
    /// Indices into POPlayerData.dailyData, which is zeroed each day; the *_GET entries are bit masks
    /// of the activity rewards taken today.
    /// </summary>
    public class DailyDataKeyConstant
    {
        public const int VIP_FIRST_WIN = 0;
        public const int REBORN = 1;
        public const int RMB_SPEND_REWARD = 2;
        public const int MALL_50001 = 3;
        public const int EC_SPEND_REWARD = 4;
        public const int POWER_REWARD_GET = 5;
        public const int EC_SPEND_REWARD_GET = 6;
        public const int RMB_SPEND_REWARD_GET = 7;
    }
}
