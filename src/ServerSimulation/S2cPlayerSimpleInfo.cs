/*
 * Holds a partial update of player figures. Callers set only the fields that changed through the
 * setters, and every other field keeps -1.
 */
namespace ServerSimulation
{
    /// <summary>
    /// Changed player figures, read by the client as S2C_PlayerSimpleInfo; -1 = unchanged.
    /// </summary>
    public class S2cPlayerSimpleInfo
    {
        public int energyCan = -1;
        public int coins = -1;
        public int money = -1;
        public int power = -1;
        public int maxPower = -1;
        public int vipLevel = -1;
        /// <summary>
        /// countDown has no setter, so it stays -1 unless a caller assigns it directly.
        /// </summary>
        public int countDown = -1;

        public void setEnergyCan(int energyCan) { this.energyCan = energyCan; }

        public void setCoins(int coins) { this.coins = coins; }

        public void setMoney(int money) { this.money = money; }

        public void setPower(int power) { this.power = power; }

        public void setMaxPower(int maxPower) { this.maxPower = maxPower; }

        public void setVipLevel(int vipLevel) { this.vipLevel = vipLevel; }
    }
}
