namespace ServerSimulation
{
    /// <summary>
    /// Indices into POPlayerData.persistenceData; ITEM_1000x are the bits of the first-charge
    /// flags (persistenceData[FIRST_CHARGE]) of the recharge items 10001..10006.
    /// </summary>
    public class PersistenceDataKeyConstant
    {
        public const int FIRST_ROUND_SIGN = 0;
        public const int MALL_50003 = 1;
        public const int MALL_50004 = 2;
        public const int VIP_REWARD_GET = 3;
        public const int FIRST_CHARGE = 4;

        public const int ITEM_10001 = 1;
        public const int ITEM_10002 = 2;
        public const int ITEM_10003 = 4;
        public const int ITEM_10004 = 8;
        public const int ITEM_10005 = 16;
        public const int ITEM_10006 = 32;
    }
}
