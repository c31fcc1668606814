using System.Collections.Generic;

namespace ServerSimulation
{
    /// <summary>
    /// One ranked player (the client's RankInfoData).
    /// </summary>
    public class BackRank
    {
        public int id;
        public string nickName;
        public int score;
    }

    /// <summary>
    /// The rank list, read by the client as S2C_RankInfo.
    /// </summary>
    public class S2cRankInfo
    {
        public List<BackRank> rankList = new List<BackRank>();
    }

    /// <summary>
    /// The player's own rank, read by the client as S2C_PlayerRankInfo.
    /// </summary>
    public class S2cPlayerRankInfo
    {
        public int score;
        public int scoreWeek;
        public int lastRank;
    }
}
