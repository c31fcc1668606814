/*
 * Serves the mall requests for the single player in PersistenceDataManager. Most handlers read a
 * mall row by the id in their JSON parameter, change the player's currencies, counters or flags,
 * and return a LitJson-serialized PackageMessage with the updates first and the result message
 * last. buy checks the balance in the price currency before deducting it. charge, buyMonthCard and
 * buyByRMB record the price through addMoney without a balance check. Once-only packs are guarded
 * by flags in dailyData or persistenceData. The month card pays out through claimMonthCard, which
 * buyMonthCard and getMonthCardInfo share.
 */
using System;
using System.Collections.Generic;
using LitJson;
using PersistenceData;

namespace ServerSimulation
{
    /// <summary>
    /// The mall: its goods, coins and stamina bought with energy cans, and the real-money goods
    /// (recharge, month card, gift packs, revive), which the client sends only after a payment.
    /// </summary>
    public class MallAction : ServerHandlerController
    {
        /// <summary>
        /// The itemType of recharge goods; getMallInfo filters these for the first-charge message.
        /// </summary>
        public const int ITEM_TYPE_CHARGE = 1;
        /// <summary>
        /// Mall id of the month card row, whose parameter1 is the daily can amount paid by
        /// claimMonthCard.
        /// </summary>
        public const int MONTH_CARD = 10001;
        public const int MONTH_CARD_DAYS = 30;
        /// <summary>
        /// Energy cans charged for each revive after the first of the day.
        /// </summary>
        public const int REBORN_COST = 50;

        [ServerHandler("mall/getMallInfo")]
        public string getMallInfo(string param)
        {
            POPlayerData player = PersistenceDataManager.Player;
            PackageMessage packageMessage = new PackageMessage();
            // The whole static mall table is sent as is; only the recharge rows are picked out for
            // the first-charge state.
            S2cMallInfos mallInfos = new S2cMallInfos(CoreStaticDataManager.instance.m_dicStaticMallData);
            packageMessage.addMessage(new MessageBase(MessageType.MALL_INFO, mallInfos));
            List<BackMall> charges = mallInfos.mall.FindAll(m => m.itemType == ITEM_TYPE_CHARGE);
            packageMessage.addMessage(ParkourManager.getPlayerManager().buildItemFirstChargeMessage(player.persistenceData[PersistenceDataKeyConstant.FIRST_CHARGE], charges));
            return JsonMapper.ToJson(packageMessage);
        }

        /// <summary>
        /// Buys a good with its price currency; a shortage is the ERROR the client's top-up prompt
        /// answers.
        /// </summary>
        [ServerHandler("mall/buy")]
        public string buy(string param)
        {
            StaticMallData mall = getMall(param);
            POPlayerData player = PersistenceDataManager.Player;
            PackageMessage packageMessage = new PackageMessage();
            PlayerManager playerManager = ParkourManager.getPlayerManager();
            // The mall's price type number is cast straight to PlayerSimpleInfo, so it must match
            // that enum's values.
            PlayerSimpleInfo priceType = (PlayerSimpleInfo)mall.priceType;
            if (playerManager.getPlayerSimpleField(priceType, player) < mall.price)
            {
                // Only a coin price maps to COIN_NOT_ENOUGH; any other price type reports
                // CAN_NOT_ENOUGH.
                packageMessage.addMessage(MessageFactory.buildErrorMessage(priceType == PlayerSimpleInfo.coins ? ErrorMessageConstant.COIN_NOT_ENOUGH : ErrorMessageConstant.CAN_NOT_ENOUGH));
                return JsonMapper.ToJson(packageMessage);
            }
            // The negated price is passed here, and the resulting balance is read back with
            // getPlayerSimpleField for the update message.
            playerManager.setPlayerSimpleField(priceType, player, -mall.price);
            Dictionary<PlayerSimpleInfo, int> map = new Dictionary<PlayerSimpleInfo, int>();
            map.Add(priceType, playerManager.getPlayerSimpleField(priceType, player));
            packageMessage.addMessage(playerManager.buildPlayerSimpleInfoMessage(map));
            // The spent-currency update is added before the rewards, so it comes first in the
            // package.
            playerManager.addRewards(player, getMallRewards(mall), packageMessage);
            packageMessage.addMessage(new MessageBase(MessageType.BUY_SUCCESS, new ResultCode(0)));
            return JsonMapper.ToJson(packageMessage);
        }

        /// <summary>
        /// Energy cans bought with money; the first purchase of each good gives them twice and sets
        /// its first-charge flag.
        /// </summary>
        [ServerHandler("mall/charge")]
        public string charge(string param)
        {
            StaticMallData mall = getMall(param);
            POPlayerData player = PersistenceDataManager.Player;
            PackageMessage packageMessage = new PackageMessage();
            PlayerManager playerManager = ParkourManager.getPlayerManager();
            int firstCharge = player.persistenceData[PersistenceDataKeyConstant.FIRST_CHARGE];
            int flag = playerManager.selectItemConstant(mall.id);
            // A good counts as first only when selectItemConstant gives it a positive flag whose
            // bit is still clear. Example: flag 4 with firstCharge 3 gives 3 & 4 = 0, so first is
            // true and parameter1 cans are doubled.
            bool first = flag > 0 && (firstCharge & flag) == 0;
            Dictionary<PlayerSimpleInfo, int> map = new Dictionary<PlayerSimpleInfo, int>();
            player.energyCan += first ? mall.parameter1 * 2 : mall.parameter1;
            map.Add(PlayerSimpleInfo.energyCan, player.energyCan);
            // addMoney gets the same map before the update message is built from it, so both
            // changes travel in one message.
            playerManager.addMoney(player, mall.price, map);
            packageMessage.addMessage(playerManager.buildPlayerSimpleInfoMessage(map));
            if (first)
            {
                // The bit is set after the doubled amount is given, so later charges of this good
                // give parameter1 once.
                player.persistenceData[PersistenceDataKeyConstant.FIRST_CHARGE] = firstCharge | flag;
                packageMessage.addMessage(playerManager.buildUpdateFistCharge(mall));
            }
            packageMessage.addMessage(new MessageBase(MessageType.CHARGE_SUCCESS, new ResultCode(0)));
            return JsonMapper.ToJson(packageMessage);
        }

        /// <summary>
        /// Adds 30 days of daily energy cans and gives today's at once.
        /// </summary>
        [ServerHandler("mall/buyMonthCard")]
        public string buyMonthCard(string param)
        {
            StaticMallData mall = getMall(param);
            POPlayerData player = PersistenceDataManager.Player;
            PackageMessage packageMessage = new PackageMessage();
            Dictionary<PlayerSimpleInfo, int> map = new Dictionary<PlayerSimpleInfo, int>();
            ParkourManager.getPlayerManager().addMoney(player, mall.price, map);
            // The 30 days are added before claimMonthCard runs, so a first purchase finds days
            // left. Example: from 0 days with no claim today, 30 are added, one is paid out, and
            // 29 are sent.
            player.monthCardLeftDays += MONTH_CARD_DAYS;
            // claimMonthCard returns -1 when today was already paid; it is sent as 0 here.
            int result = Math.Max(claimMonthCard(player, map), 0);
            packageMessage.addMessage(ParkourManager.getPlayerManager().buildPlayerSimpleInfoMessage(map));
            packageMessage.addMessage(new MessageBase(MessageType.MONTH_CARD_BUY, new S2cMonthCardInfo(result, player.monthCardLeftDays)));
            return JsonMapper.ToJson(packageMessage);
        }

        /// <summary>
        /// The month card's state; today's energy cans are given with the first request of the day.
        /// </summary>
        [ServerHandler("month/getMonthCardInfo")]
        public string getMonthCardInfo(string param)
        {
            POPlayerData player = PersistenceDataManager.Player;
            PackageMessage packageMessage = new PackageMessage();
            Dictionary<PlayerSimpleInfo, int> map = new Dictionary<PlayerSimpleInfo, int>();
            int result = claimMonthCard(player, map);
            // The map is filled only when claimMonthCard paid out, so the currency update goes
            // only with the day's first request.
            if (map.Count > 0)
            {
                packageMessage.addMessage(ParkourManager.getPlayerManager().buildPlayerSimpleInfoMessage(map));
            }
            packageMessage.addMessage(new MessageBase(MessageType.MONTH_CARD_INFO, new S2cMonthCardInfo(result, player.monthCardLeftDays)));
            return JsonMapper.ToJson(packageMessage);
        }

        /// <summary>
        /// A gift pack: its goods, and its bought flag (50001 daily, 50003 and 50004 for good).
        /// </summary>
        [ServerHandler("mall/buyByRMB")]
        public string buyByRMB(string param)
        {
            StaticMallData mall = getMall(param);
            POPlayerData player = PersistenceDataManager.Player;
            PackageMessage packageMessage = new PackageMessage();
            // ITEM_50001 keeps its flag in dailyData and 50003 and 50004 keep theirs in
            // persistenceData. Any other id gets key -1 and is neither blocked nor flagged.
            int[] flags = mall.id == PlayerAction.ITEM_50001 ? player.dailyData : player.persistenceData;
            int key = mall.id == PlayerAction.ITEM_50001 ? DailyDataKeyConstant.MALL_50001
                : mall.id == PlayerAction.ITEM_50003 ? PersistenceDataKeyConstant.MALL_50003
                : mall.id == PlayerAction.ITEM_50004 ? PersistenceDataKeyConstant.MALL_50004 : -1;
            // A flag of 1 means bought. The check runs before addMoney, so a refused pack records
            // no money and grants nothing.
            if (key >= 0 && flags[key] == 1)
            {
                packageMessage.addMessage(MessageFactory.buildErrorMessage(ErrorMessageConstant.REWARD_ALREADY_GET));
                return JsonMapper.ToJson(packageMessage);
            }
            Dictionary<PlayerSimpleInfo, int> map = new Dictionary<PlayerSimpleInfo, int>();
            ParkourManager.getPlayerManager().addMoney(player, mall.price, map);
            packageMessage.addMessage(ParkourManager.getPlayerManager().buildPlayerSimpleInfoMessage(map));
            ParkourManager.getPlayerManager().addRewards(player, getMallRewards(mall), packageMessage);
            if (key >= 0)
            {
                // The flag is set only after the money and rewards have been recorded.
                flags[key] = 1;
            }
            S2cMallBuyInfo mallBuyInfo = new S2cMallBuyInfo();
            // The client is told mallData 1 for a flagged pack and 0 for any pack without a flag.
            mallBuyInfo.mallInfos = new List<MallBack> { new MallBack { mallId = mall.id, mallData = key >= 0 ? 1 : 0 } };
            packageMessage.addMessage(new MessageBase(MessageType.MALL_BUY_INFO_UPDATE, mallBuyInfo));
            packageMessage.addMessage(new MessageBase(MessageType.BUY_RMB_SUCCESS, new ResultCode(0)));
            return JsonMapper.ToJson(packageMessage);
        }

        /// <summary>
        /// A revive: the first of the day was paid for by the client, later ones cost 50 energy cans.
        /// </summary>
        [ServerHandler("mall/buyReBorn")]
        public string buyReBorn(string param)
        {
            POPlayerData player = PersistenceDataManager.Player;
            PackageMessage packageMessage = new PackageMessage();
            // REBORN counts today's revives; at 0 this is the first, which takes nothing from the
            // player here.
            int reborn = player.dailyData[DailyDataKeyConstant.REBORN];
            if (reborn > 0)
            {
                if (player.energyCan < REBORN_COST)
                {
                    packageMessage.addMessage(MessageFactory.buildErrorMessage(ErrorMessageConstant.CAN_NOT_ENOUGH));
                    // On a shortage the reply ends with result 0, and the revive counter is left
                    // unchanged.
                    packageMessage.addMessage(new MessageBase(MessageType.BUY_REBORN_SUCCESS, new ResultCode(0)));
                    return JsonMapper.ToJson(packageMessage);
                }
                player.energyCan -= REBORN_COST;
                Dictionary<PlayerSimpleInfo, int> map = new Dictionary<PlayerSimpleInfo, int>();
                map.Add(PlayerSimpleInfo.energyCan, player.energyCan);
                packageMessage.addMessage(ParkourManager.getPlayerManager().buildPlayerSimpleInfoMessage(map));
            }
            // Each accepted revive raises the counter and reports the new count. Example: a second
            // revive with 70 cans leaves 20 and sends REBORN_TIME 2.
            player.dailyData[DailyDataKeyConstant.REBORN] = reborn + 1;
            packageMessage.addMessage(new MessageBase(MessageType.REBORN_TIME, new ResultCode(reborn + 1)));
            packageMessage.addMessage(new MessageBase(MessageType.BUY_REBORN_SUCCESS, new ResultCode(1)));
            return JsonMapper.ToJson(packageMessage);
        }

        private StaticMallData getMall(string param)
        {
            // The JSON id is cast to int; an id missing from m_dicStaticMallData makes the
            // dictionary lookup throw KeyNotFoundException.
            int id = (int)JsonMapper.ToObject(param)["id"];
            return CoreStaticDataManager.instance.m_dicStaticMallData[id];
        }

        /// <summary>
        /// The month card's daily energy cans (its parameter1), once a day while days are left;
        /// returns the cans given, or -1.
        /// </summary>
        private int claimMonthCard(POPlayerData player, Dictionary<PlayerSimpleInfo, int> map)
        {
            // Nothing is paid when no days remain or monthCardDate falls on today. Only the date
            // part is compared, so claims at 23:59 and at 00:01 the next day both pay.
            if (player.monthCardLeftDays <= 0 || DateTime.Parse(player.monthCardDate).Date == DateTime.Now.Date)
            {
                return -1;
            }
            int cans = CoreStaticDataManager.instance.m_dicStaticMallData[MONTH_CARD].parameter1;
            player.monthCardLeftDays--;
            // Stored with its time in a form DateTime.Parse reads back for the next day's check.
            player.monthCardDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            player.energyCan += cans;
            // The indexer assignment replaces any energyCan entry already in the map with the new
            // total.
            map[PlayerSimpleInfo.energyCan] = player.energyCan;
            return cans;
        }

        /// <summary>
        /// A good's six slots as rewards: coins, energy cans and stamina take their amount from
        /// parameterN; items and heroes their id, with the count in the lettered parameter.
        /// </summary>
        private List<UpdateItemData.ItemData> getMallRewards(StaticMallData mall)
        {
            List<UpdateItemData.ItemData> rewards = new List<UpdateItemData.ItemData>();
            addMallReward(rewards, mall.objectType1, mall.parameter1, mall.parameterA);
            addMallReward(rewards, mall.objectType2, mall.parameter2, mall.parameterB);
            addMallReward(rewards, mall.objectType3, mall.parameter3, mall.parameterC);
            addMallReward(rewards, mall.objectType4, mall.parameter4, mall.parameterD);
            addMallReward(rewards, mall.objectType5, mall.parameter5, mall.parameterE);
            addMallReward(rewards, mall.objectType6, mall.parameter6, mall.parameterF);
            return rewards;
        }

        private void addMallReward(List<UpdateItemData.ItemData> rewards, int type, int parameter, int count)
        {
            // Items and heroes use parameterN as the id and the lettered parameter as the count.
            // Other non-zero types use id 0 with parameterN as the amount; for example, type 1
            // with 500 gives (1, 0, 500). Type 0 is an empty slot and adds nothing.
            if (type == GeneralConstant.ITEM || type == GeneralConstant.HERO)
            {
                rewards.Add(new UpdateItemData.ItemData(type, parameter, count));
            }
            else if (type != 0)
            {
                rewards.Add(new UpdateItemData.ItemData(type, 0, parameter));
            }
        }
    }
}
