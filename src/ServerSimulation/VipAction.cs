/*
 * Serves the VIP routes. getInfos sends the whole static VIP table. get pays one level's gift
 * after checking the level against the player's VIP level and a bit mask stored as a persistence
 * integer. The gift is built from that level's table row and handed to addRewards with the reply
 * package. The mask is then saved and sent back.
 */
using System.Collections.Generic;
using LitJson;

namespace ServerSimulation
{
    /// <summary>
    /// VIP levels and the one-time gift of each level reached (bit n of VIP_REWARD_GET = level n's
    /// gift taken).
    /// </summary>
    public class VipAction : ServerHandlerController
    {
        [ServerHandler("vip/getInfos")]
        public string getInfos(string param)
        {
            S2cVipInfos vipInfos = new S2cVipInfos(CoreStaticDataManager.instance.m_dicStaticVIPData);
            return JsonMapper.ToJson(new PackageMessage(new MessageBase(MessageType.VIP_INFO, vipInfos)));
        }

        [ServerHandler("vip/get")]
        public string get(string param)
        {
            // The body must carry an integer level. It serves both as the bit index and as the key
            // into the VIP table.
            int level = (int)JsonMapper.ToObject(param)["level"];
            POPlayerData player = PersistenceDataManager.Player;
            PackageMessage packageMessage = new PackageMessage();
            PlayerDataManager playerDataManager = ParkourManager.getPlayerDataManager();
            int got = playerDataManager.getPersistenceInteger(udid, PersistenceDataKeyConstant.VIP_REWARD_GET);
            // Rejects a level above the player's VIP level or one whose bit is already set. For
            // example, with got = 5 (bits 0 and 2), level 2 is refused and level 1 passes.
            if (level > player.vipLevel || (got & (1 << level)) != 0)
            {
                // When both checks fail, the unreached-level error is the one reported.
                packageMessage.addMessage(MessageFactory.buildErrorMessage(level > player.vipLevel ? ErrorMessageConstant.REWARD_NOT_REACHED : ErrorMessageConstant.REWARD_ALREADY_GET));
                return JsonMapper.ToJson(packageMessage);
            }
            StaticVipData vip = CoreStaticDataManager.instance.m_dicStaticVIPData[level];
            List<UpdateItemData.ItemData> rewards = new List<UpdateItemData.ItemData>();
            // The hero counts as one unit when roleId is non-zero; otherwise its amount is 0 and
            // addReward drops it.
            addReward(rewards, GeneralConstant.HERO, vip.roleId, vip.roleId == 0 ? 0 : 1);
            addReward(rewards, GeneralConstant.COIN, 0, vip.gold);
            addReward(rewards, GeneralConstant.ENERGYCAN, 0, vip.energyBottle);
            addReward(rewards, GeneralConstant.ITEM, vip.materialId1, vip.materialNum1);
            addReward(rewards, GeneralConstant.ITEM, vip.materialId2, vip.materialNum2);
            addReward(rewards, GeneralConstant.ITEM, vip.materialId3, vip.materialNum3);
            ParkourManager.getPlayerManager().addRewards(player, rewards, packageMessage);
            // The bit is saved only after the rewards are added. For example, got 5 with level 1
            // saves 7, which is also the value sent in VIP_REWARD_GET.
            playerDataManager.setPersistenceInteger(udid, PersistenceDataKeyConstant.VIP_REWARD_GET, got | (1 << level));
            packageMessage.addMessage(new MessageBase(MessageType.VIP_REWARD_GET, new ResultVIP(got | (1 << level))));
            // A successful reply carries the updated mask followed by result code 0.
            packageMessage.addMessage(new MessageBase(MessageType.VIP_GET_SUCCESS, new ResultCode(0)));
            return JsonMapper.ToJson(packageMessage);
        }

        private void addReward(List<UpdateItemData.ItemData> rewards, int type, int id, int number)
        {
            // Zero or negative amounts add nothing, so blank table columns produce no reward
            // entries.
            if (number > 0)
            {
                rewards.Add(new UpdateItemData.ItemData(type, id, number));
            }
        }
    }
}
