namespace ServerSimulation
{
    /// <summary>
    /// Player figures sent in PLAYER_SIMPLE_INFO; coins and energyCan are also the RoleStore price
    /// types 1 and 2 (0 = no price).
    /// </summary>
    public enum PlayerSimpleInfo
    {
        invalid = 0,
        coins = 1,
        energyCan = 2,
        power = 3,
        money = 4,
        maxPower = 5,
        vipLevel = 6,
    }
}
