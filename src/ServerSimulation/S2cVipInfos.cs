/*
 * Turns the static VIP table into reply rows. The constructor walks the dictionary's values and
 * copies each level's columns into a BackVip. The reply therefore lists levels in the dictionary's
 * enumeration order, not sorted by key.
 */
using System.Collections.Generic;

namespace ServerSimulation
{
    /// <summary>
    /// One VIP level in reply form (the client's Vipinfo).
    /// </summary>
    public class BackVip
    {
        public int level;
        public int experience;
        public int powerLimitAdd;
        public int reliveCost;
        /// <summary>
        /// pointsPercent is filled from the table's expPercent. It is the only field copied under a
        /// different name.
        /// </summary>
        public int pointsPercent;
        public int goldPercent;
        public int roleId;
        public int energyBottle;
        public int gold;
        public int materialId1;
        public int materialNum1;
        public int materialId2;
        public int materialNum2;
        public int materialId3;
        public int materialNum3;
    }

    /// <summary>
    /// Every VIP level of the static table, read by the client as S2C_VipInfo.
    /// </summary>
    public class S2cVipInfos
    {
        public List<BackVip> vipinfos = new List<BackVip>();

        public S2cVipInfos(Dictionary<int, StaticVipData> m_dicStaticVIPData)
        {
            // An empty table gives an empty vipinfos list. A null dictionary throws here when
            // .Values is read.
            foreach (StaticVipData vip in m_dicStaticVIPData.Values)
            {
                vipinfos.Add(new BackVip
                {
                    level = vip.level, experience = vip.experience, powerLimitAdd = vip.powerLimitAdd, reliveCost = vip.reliveCost,
                    pointsPercent = vip.expPercent, goldPercent = vip.goldPercent, roleId = vip.roleId, energyBottle = vip.energyBottle, gold = vip.gold,
                    materialId1 = vip.materialId1, materialNum1 = vip.materialNum1, materialId2 = vip.materialId2, materialNum2 = vip.materialNum2,
                    materialId3 = vip.materialId3, materialNum3 = vip.materialNum3
                });
            }
        }
    }
}
