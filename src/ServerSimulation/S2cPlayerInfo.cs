/*
 * Copies the fields of a POPlayerData record into a flat object for the player-info reply, adding
 * a countdown value that the caller passes in. The player's id is sent as udid.
 */
using PersistenceData;
using System.Collections.Generic;

namespace ServerSimulation
{
    public class S2cPlayerInfo
    {
        public int udid;

        /// <summary>
        /// This constructor never sets token, so it stays null unless a caller assigns it.
        /// </summary>
        public string token;

        public string name;

        public string nickName;

        public int energyCan;

        public int coins;

        public int money;

        public int vipLevel;

        public int power;

        public int maxPower;

        public string outTime;

        public int firstLogin;

        public int countDown;

        /// <summary>
        /// starGet refers to the same list object as the player's record, so changes to one show in
        /// the other.
        /// </summary>
        public List<SceneStar> starGet;

        public int rookie;

        public int starRewardGet;

        public S2cPlayerInfo(POPlayerData player, int countDown)
        {
            this.udid = player.id;
            this.name = player.name;
            this.nickName = player.nickName;
            this.energyCan = player.energyCan;
            this.coins = player.coins;
            this.power = player.power;
            this.maxPower = player.maxPower;
            this.outTime = player.outTime;
            this.vipLevel = player.vipLevel;
            this.money = player.money;
            this.countDown = countDown;
            this.firstLogin = player.firstLogin;
            this.starGet = player.starGet;
            this.rookie = player.rookie;
            this.starRewardGet = player.starRewardGet;
        }
    }
}
