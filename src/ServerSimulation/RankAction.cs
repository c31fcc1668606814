/*
 * Answers the rank request with a one-row list built from the saved player, plus that player's own
 * rank record. Both are packed as two messages in one JSON reply.
 */
using LitJson;

namespace ServerSimulation
{
    /// <summary>
    /// The ranking of the players this server holds (the local one) by best score.
    /// </summary>
    public class RankAction : ServerHandlerController
    {
        [ServerHandler("rank/showRank")]
        public string showRank(string param)
        {
            // Every figure comes from this one player. The list therefore has a single row,
            // lastRank is fixed at 1, and score and scoreWeek both carry the best score.
            POPlayerData player = PersistenceDataManager.Player;
            S2cRankInfo rankInfo = new S2cRankInfo();
            rankInfo.rankList.Add(new BackRank { id = player.id, nickName = player.nickName, score = player.LastHighScore });
            S2cPlayerRankInfo playerRankInfo = new S2cPlayerRankInfo { score = player.LastHighScore, scoreWeek = player.LastHighScore, lastRank = 1 };
            PackageMessage packageMessage = new PackageMessage(new MessageBase(MessageType.RANK_LIST, rankInfo));
            packageMessage.addMessage(new MessageBase(MessageType.RANK_PLAYER_INFO, playerRankInfo));
            return JsonMapper.ToJson(packageMessage);
        }
    }
}
