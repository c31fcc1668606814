/*
 * Handles the client's reward-activity requests using the player's dailyData. The info handlers
 * report whether the stamina window can be claimed, or how much was spent today. The reward
 * handlers work out a daily-data key, one bit and a reached flag, then pass them to getReward.
 * getReward refuses with an error when the condition is unmet or the bit is already set in
 * dailyData[key]. Otherwise it sets the bit, grants the typed rewards through the shared
 * PlayerManager and ends the package with ACTIVITY_REWARD_SUCCESS. Each claim's bit stays set in
 * dailyData, which blocks a second claim of the same bit.
 */
using System;
using System.Collections.Generic;
using LitJson;

namespace ServerSimulation
{
    /// <summary>
    /// The activities: free stamina in the ActivityPower row's two daily time windows, and rewards
    /// for the energy cans spent and the money paid today (ActivityECSpend, ActivityRMBSpend), each
    /// once a day.
    /// </summary>
    public class ActivityAction : ServerHandlerController
    {
        /// <summary>
        /// 1 while a stamina window is open and its stamina not yet taken, otherwise 0.
        /// </summary>
        [ServerHandler("rewardAction/getPowerInfo")]
        public string getPowerInfo(string param)
        {
            int window = getPowerWindow();
            // Example: at a time inside the second window, getPowerWindow gives 2. If
            // POWER_REWARD_GET holds 1 (only the first window taken), 1 & 2 is 0 and the reply is
            // 1.
            int open = window > 0 && (PersistenceDataManager.Player.dailyData[DailyDataKeyConstant.POWER_REWARD_GET] & window) == 0 ? 1 : 0;
            return JsonMapper.ToJson(new PackageMessage(new MessageBase(MessageType.POWER_ACTIVITY_INFO, new ResultCode(open))));
        }

        [ServerHandler("rewardAction/getECInfo")]
        public string getECInfo(string param)
        {
            // Sends today's running total of energy cans spent, the same value getECSpendReward
            // compares with each row's conditionValue.
            int spent = PersistenceDataManager.Player.dailyData[DailyDataKeyConstant.EC_SPEND_REWARD];
            return JsonMapper.ToJson(new PackageMessage(new MessageBase(MessageType.EC_ACTIVITY_INFO, new ResultCode(spent))));
        }

        [ServerHandler("rewardAction/getRMBInfo")]
        public string getRMBInfo(string param)
        {
            int paid = PersistenceDataManager.Player.dailyData[DailyDataKeyConstant.RMB_SPEND_REWARD];
            return JsonMapper.ToJson(new PackageMessage(new MessageBase(MessageType.RMB_ACTIVITY_INFO, new ResultCode(paid))));
        }

        [ServerHandler("rewardAction/getPowerReward")]
        public string getPowerReward(string param)
        {
            StaticActiviyPowerData power = CoreStaticDataManager.instance.DicStaticActivityPowerData;
            // The window number doubles as the claim bit, so each of the two windows can be
            // claimed once. Outside both windows it is 0, reached is false, and the reply is
            // REWARD_NOT_REACHED.
            int window = getPowerWindow();
            return getReward(DailyDataKeyConstant.POWER_REWARD_GET, window, window > 0,
                new UpdateItemData.ItemData(power.rewardType1, power.rewardId1, power.rewardNum1));
        }

        [ServerHandler("rewardAction/getECSpendReward")]
        public string getECSpendReward(string param)
        {
            List<StaticActiviyECSpendData> list = CoreStaticDataManager.instance.DicStaticActivityECSpendData;
            // A row's position in the static list picks its bit in EC_SPEND_REWARD_GET. For
            // example, index 2 uses 1 << 2 = 4, so reordering the list changes which rows count as
            // claimed.
            int index = list.FindIndex(d => d.id == (int)JsonMapper.ToObject(param)["id"]);
            StaticActiviyECSpendData data = list[index];
            return getReward(DailyDataKeyConstant.EC_SPEND_REWARD_GET, 1 << index, PersistenceDataManager.Player.dailyData[DailyDataKeyConstant.EC_SPEND_REWARD] >= data.conditionValue,
                new UpdateItemData.ItemData(data.rewardType1, data.rewardId1, data.rewardNum1), new UpdateItemData.ItemData(data.rewardType2, data.rewardId2, data.rewardNum2));
        }

        [ServerHandler("rewardAction/getRMBSpendReward")]
        public string getRMBSpendReward(string param)
        {
            List<StaticActiviyRMBSSpendData> list = CoreStaticDataManager.instance.DicStaticActivityRMBSpendData;
            // Same scheme as getECSpendReward, but compared against money paid today and recorded
            // in RMB_SPEND_REWARD_GET.
            int index = list.FindIndex(d => d.id == (int)JsonMapper.ToObject(param)["id"]);
            StaticActiviyRMBSSpendData data = list[index];
            return getReward(DailyDataKeyConstant.RMB_SPEND_REWARD_GET, 1 << index, PersistenceDataManager.Player.dailyData[DailyDataKeyConstant.RMB_SPEND_REWARD] >= data.conditionValue,
                new UpdateItemData.ItemData(data.rewardType1, data.rewardId1, data.rewardNum1), new UpdateItemData.ItemData(data.rewardType2, data.rewardId2, data.rewardNum2));
        }

        /// <summary>
        /// The bit of the stamina window open now (1 or 2), or 0.
        /// </summary>
        private int getPowerWindow()
        {
            StaticActiviyPowerData power = CoreStaticDataManager.instance.DicStaticActivityPowerData;
            // Local clock time of day, tested against half-open ranges [start, end) parsed from
            // the row's time-of-day strings.
            TimeSpan now = DateTime.Now.TimeOfDay;
            if (now >= TimeSpan.Parse(power.startTime1) && now < TimeSpan.Parse(power.endTime1))
            {
                // The first window is checked first, so it wins where both ranges overlap.
                return 1;
            }
            return now >= TimeSpan.Parse(power.startTime2) && now < TimeSpan.Parse(power.endTime2) ? 2 : 0;
        }

        /// <summary>
        /// Gives the rewards (those with a type) once a day, when reached, for the given bit of
        /// dailyData[key].
        /// </summary>
        private string getReward(int key, int bit, bool reached, params UpdateItemData.ItemData[] rewards)
        {
            POPlayerData player = PersistenceDataManager.Player;
            PackageMessage packageMessage = new PackageMessage();
            if (!reached || (player.dailyData[key] & bit) != 0)
            {
                // When the condition is unmet, the error is REWARD_NOT_REACHED whatever the bit
                // holds. REWARD_ALREADY_GET is only sent for a reached but already set bit.
                packageMessage.addMessage(MessageFactory.buildErrorMessage(reached ? ErrorMessageConstant.REWARD_ALREADY_GET : ErrorMessageConstant.REWARD_NOT_REACHED));
                return JsonMapper.ToJson(packageMessage);
            }
            // OR-ing in the bit keeps the bits of other windows or rows already claimed today.
            player.dailyData[key] |= bit;
            // Reward slots with itemType 0 are empty in the static row and are dropped. addRewards
            // gets the same packageMessage, so whatever it adds comes before the success reply.
            ParkourManager.getPlayerManager().addRewards(player, new List<UpdateItemData.ItemData>(rewards).FindAll(r => r.itemType != 0), packageMessage);
            packageMessage.addMessage(new MessageBase(MessageType.ACTIVITY_REWARD_SUCCESS, new ResultCode(0)));
            return JsonMapper.ToJson(packageMessage);
        }
    }
}
