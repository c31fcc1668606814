/*
 * Handles two shop requests against the saved player. buyBuff charges the mall entry's price in
 * energy cans or coins, then adds one of the buff named by parameter1 to the player's buff list.
 * buyRandom charges the same way, then uses parameter1 as a skill id whose first property row
 * holds six buff ids and whose second row holds thresholds, and stores one drawn buff in
 * RandomBuff. Both return a JSON package that starts with the currency update, or only an error
 * when funds are short.
 */
using System;
using System.Collections.Generic;
using PersistenceData;
using LitJson;

namespace ServerSimulation
{
    public class BuffStoreAction : ServerHandlerController
    {
        public BuffStoreAction()
        {

        }

        /// <summary>
        /// The request JSON carries the mall entry id under the id key; an id missing from the mall
        /// table throws KeyNotFoundException from the dictionary lookup.
        /// </summary>
        [ServerHandlerAttribute("buff/buyBuff")]
        public string buyBuff(String param){

            POPlayerData playerData = PersistenceDataManager.Player;
            PackageMessage packMsg = new PackageMessage();

            JsonData data = JsonMapper.ToObject(param);
            int ID = (int)data["id"];

            Dictionary<int, StaticMallData> buff = CoreStaticDataManager.instance.m_dicStaticMallData;
            StaticMallData core = buff[ID];

           int priceType = core.priceType;
           int price = core.price;
            //buff表中对应的属性
    
            //判断货币种类
            if ((priceType == GeneralConstant.ENERGYCAN && playerData.energyCan < price)
                  || (priceType== GeneralConstant.COIN && playerData.coins < price ))
		    {
                
                MessageBase msg; 
                if(priceType==GeneralConstant.ENERGYCAN){
                  msg = MessageFactory.buildErrorMessage(ErrorMessageConstant.CAN_NOT_ENOUGH);
                }else{
                msg = MessageFactory.buildErrorMessage(ErrorMessageConstant.COIN_NOT_ENOUGH);
                }
                
                packMsg.addMessage(msg);

                return JsonMapper.ToJson(packMsg);

		    }

            Dictionary<PlayerSimpleInfo, int> datas = new Dictionary<PlayerSimpleInfo, int>();

            if (priceType == GeneralConstant.ENERGYCAN)
            {
                // The subtraction goes through the energyCan setter, so the amount is added to the
                // daily EC spend counter; the value sent is read back after the change.
                playerData.energyCan -=  price;
                datas.Add(PlayerSimpleInfo.energyCan, playerData.energyCan);
            }
            else
            {
                // The coins setter reports only gains, so this spend is not counted as a change
                // there.
                playerData.coins  -= price;
                datas.Add(PlayerSimpleInfo.coins, playerData.coins);
            }

            //改变玩家金钱状态
            MessageBase playerMsg = ParkourManager.getPlayerManager().buildPlayerSimpleInfoMessage(datas);

            packMsg.addMessage(playerMsg);

            int parameter = core.parameter1;

            // Holds only the buff changed by this purchase, for the BUFF_UPDATE message.
            List<PersistenceData.Buff> buffList = new List<Buff>();
            S2cBuffList S2PBuffList = new S2cBuffList(buffList);

            //判断是否有同种buff
            bool isOk = false;
            // An owned entry with the same buffId gets its count raised by one and is sent as it
            // is. Otherwise a new entry with count 1 is appended, and a separate Buff with the
            // same values goes into the message.
            foreach(PersistenceData.Buff bu in playerData.Buffs){
                if (bu.buffId == parameter)
                {
                    bu.number += 1;
                    buffList.Add(bu);
                    isOk = true;
                    break;
                }
            }
            if (!isOk)
            {
                playerData.Buffs.Add(new Buff(parameter, 1));
                buffList.Add(new Buff(parameter, 1));
            }

            MessageBase buffMsg = new MessageBase(MessageType.BUFF_UPDATE, S2PBuffList);
            packMsg.addMessage(buffMsg);

            MessageBase msg2 = new MessageBase(MessageType.BUFF_BUY_SUCCESS, new ResultCode(0));

            packMsg.addMessage(msg2);

#region GA

            // Only energy-can purchases are reported to the analytics Buy call, with quantity 1
            // and the price; its errors are logged and do not stop the reply.
            if (priceType == GeneralConstant.ENERGYCAN)
            {
                try
                {

                    Umeng.GA.Buy("购买Buff,ID ：" + (parameter), 1, price);
                }
                catch (Exception e)
                {
                   UnityEngine.Debug.Log(e.Message);
                }
                
            }
#endregion

            return JsonMapper.ToJson(packMsg);
        }


        /// <summary>
        /// The request carries the mall id as in buyBuff, and the funds check and charge repeat
        /// buyBuff's steps.
        /// </summary>
        [ServerHandlerAttribute("buff/buyRandom")]
        public string buyRandomBuff(String param)
        {

            JsonData data = JsonMapper.ToObject(param);
            int ID = (int)data["id"];

            PackageMessage packmsg = new PackageMessage();
            POPlayerData playerdata = PersistenceDataManager.Player;

            //判断是否高于代币

            Dictionary<int, StaticMallData> buffData = CoreStaticDataManager.instance.m_dicStaticMallData;

            //获取参数
            StaticMallData core = buffData[ID];
            int price = core.price;          //价格
            int priceType = core.priceType;  //价格类型
            if ((priceType == GeneralConstant.ENERGYCAN && playerdata.energyCan < price)
                  || (priceType == GeneralConstant.COIN && playerdata.coins < price))
            {

                MessageBase msg;
                if (priceType == GeneralConstant.ENERGYCAN)
                {
                    msg = MessageFactory.buildErrorMessage(ErrorMessageConstant.CAN_NOT_ENOUGH);
                }
                else
                {
                    msg = MessageFactory.buildErrorMessage(ErrorMessageConstant.COIN_NOT_ENOUGH);
                }

                packmsg.addMessage(msg);
                return JsonMapper.ToJson(packmsg); ;

            }


            Dictionary<PlayerSimpleInfo, int> datas = new Dictionary<PlayerSimpleInfo, int>();

            if (priceType == GeneralConstant.ENERGYCAN)
            {
                playerdata.energyCan -= price;
                datas.Add(PlayerSimpleInfo.energyCan, playerdata.energyCan);
            }
            else
            {
                playerdata.coins -= price;
                datas.Add(PlayerSimpleInfo.coins, playerdata.coins);
            }

            //改变玩家金钱状态
            MessageBase playerMsg = ParkourManager.getPlayerManager().buildPlayerSimpleInfoMessage(datas);

            packmsg.addMessage(playerMsg);
            //随机在6个buff数据中选择一个
            int parameter = core.parameter1;

            // The skill row for parameter1 must have at least two property rows: row 0 holds buff
            // ids and row 1 holds thresholds.
            Dictionary<int, StaticSkillData> skill = CoreStaticDataManager.instance.m_dicStaticSkillData;

            ///获得
            StaticSkillData solid = skill[parameter]; //筛选出数据
            //六个buff的具体Id号
            int BuffId1 = (int)solid.skillBasePropertys[0].n_parameter1;
            int BuffId2 = (int)solid.skillBasePropertys[0].n_parameter2;
            int BuffId3 = (int)solid.skillBasePropertys[0].n_parameter3;
            int BuffId4 = (int)solid.skillBasePropertys[0].n_parameter4;
            int BuffId5 = (int)solid.skillBasePropertys[0].n_parameter5;
            int BuffId6 = (int)solid.skillBasePropertys[0].n_parameter6;

            //六个buff的概率
            int proBuff1 = (int)solid.skillBasePropertys[1].n_parameter1;
            int proBuff2 = (int)solid.skillBasePropertys[1].n_parameter2;
            int proBuff3 = (int)solid.skillBasePropertys[1].n_parameter3;
            int proBuff4 = (int)solid.skillBasePropertys[1].n_parameter4;
            int proBuff5 = (int)solid.skillBasePropertys[1].n_parameter5;
            int proBuff6 = (int)solid.skillBasePropertys[1].n_parameter6;
            System.Random ran = new System.Random();
            // Next(10001) draws 0 to 10000 inclusive. Each threshold is compared with chance in
            // turn, and the first one above chance picks its buff, e.g. thresholds 2000 and 5000
            // with a chance of 3000 pick the second buff.
            int chance = ran.Next(10001);  //万分之几的筛
            // A player without a RandomBuff gets a new one before it is written.
            if (playerdata.RandomBuff == null)
            {
                playerdata.RandomBuff = new Buff();
            }
            if (chance < proBuff1)
            {
                playerdata.RandomBuff.buffId = BuffId1; //更改玩家的数据
            }
            else if (chance < proBuff2)
            {
                playerdata.RandomBuff.buffId = BuffId2;

            }
            else if (chance < proBuff3)
            {
                playerdata.RandomBuff.buffId = BuffId3;

            }
            else if (chance < proBuff4)
            {
                playerdata.RandomBuff.buffId = BuffId4;

            }
            else if (chance < proBuff5)
            {
                playerdata.RandomBuff.buffId = BuffId5;

            }
            else if (chance < proBuff6)
            {
                playerdata.RandomBuff.buffId = BuffId6;

            }

            // The count is set to 1 whichever buff was drawn.
            playerdata.RandomBuff.number = 1;
            MessageBase msg2 = new MessageBase(MessageType.BUFF_RANDOM_SUCCESS, new ResultCode(0));

            packmsg.addMessage(msg2);

            // The RandomBuff object itself is the message body, sent after the success code.
            MessageBase buffmsg = new MessageBase(MessageType.RANDOM_BUFF, playerdata.RandomBuff);

            packmsg.addMessage(buffmsg);

            return JsonMapper.ToJson(packmsg);

        }


        /// <summary>
        /// Sums the prices of the listed mall ids by currency: res[0] for price type 1, res[1] for
        /// price type 2, other types ignored. For example, ids priced 10 (type 1) and 30 (type 2)
        /// give [10, 30]. Each string must parse as an int and exist in the table.
        /// </summary>
        private int[] returnSum(List<string> buffList, Dictionary<int, StaticMallData> buff)
        {

            int[] res = new int[2];

            foreach (string no in buffList)
            {
                StaticMallData target = buff[int.Parse(no)];
                if (target.id == int.Parse(no))
                {
                    if (target.priceType == 1)
                    {
                        res[0] += target.price;

                    }
                    else if (target.priceType == 2)
                    {
                        res[1] += target.price;
                    }
                }
            }
            return res;

        }

    }
}
