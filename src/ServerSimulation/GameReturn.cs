/*
 * Holds the settle request the client posts after a run; LitJson fills the public fields by name.
 * The getters expose five of them read-only.
 */
using System.Collections.Generic;

namespace ServerSimulation
{
    /// <summary>
    /// The settle request body (the client's C2S_GameSettle), with Pascal-case read-only names
    /// over the same fields.
    /// </summary>
    public class GameReturn
    {
        /// <summary>
        /// The field names are the JSON keys, so renaming one changes what the request must carry.
        /// </summary>
        public int levelID;
        public int hitEnermy;
        public int liveTime;
        public List<EnermyReward> enermyList;
        public List<ItemReward> itemList;
        public int defUse;
        public int killBossCount;
        public int reliveCount;
        public int getHitCount;
        public int bossFightTime;
        public int maxComboCount;
        public int finish;

        public int LiveTime { get { return liveTime; } }
        public int HitEnermy { get { return hitEnermy; } }
        public List<ItemReward> ItemList { get { return itemList; } }
        public List<EnermyReward> EnermyList { get { return enermyList; } }
        public int DefUse { get { return defUse; } }
    }
}
