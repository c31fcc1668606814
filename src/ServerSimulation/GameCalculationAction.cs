/*
 * Runs the game-flow handlers against the player record from PersistenceDataManager: starting a
 * run, scoring it, rating stars, rolling reward cards and paying out claimed rewards. Each handler
 * parses a JSON request string and returns a JSON-serialized PackageMessage that collects one or
 * more MessageBase replies. A run begins with StartGame (endless) or StartGameScene (levelled
 * scenes). Each charges 5 power, decrements timed buffs and records their ids in player.buffList.
 * caculation or sceneCaculation then scores the client's run report, rolls a six-slot card array
 * into player.cardTemp, credits slot 0 (and slot 1 for VIP players), and clears buffList.
 * getAllCards later trades energy cans for slots 2 to 5, while getStarReward and rookieCal grant
 * fixed packages from the star reward table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using ServerSimulation;
using PersistenceData;
using Umeng;

namespace ServerSimulation
{
//     {
//            "LiveTime":"3",
//            "HitEnermy":"0",
//            "ItemList":
//               [
//                   {"ItemId":"101","number":"2"},
//                   {"ItemId":"102","number":"4"}
//               ],
//           "EnermyList":
//               [
//                   {"EnermyId":"101","number":"9"},
//                   {"EnermyId":"102","number":"2"}
//               ],
//       "DefUse":"2"
//       }
    // 待机时间 获得的积分道具 获得的敌人
    public class GameCalculationAction : ServerHandlerController
    {
        /// <summary>
        /// Class-level defaults only; caculation and sceneCaculation each declare locals with these
        /// same names, read from the reward ratio table, and those locals hide these constants
        /// inside both handlers.
        /// </summary>
        public const int HIT_SCORE = 3;// 测试数值
        public const int TIME_SCORE = 2;// 测试数值

        public const int SCORE_COIN = 1;
        /// <summary>
        /// Used two ways: as the key of the endless scene in the battle scene table and in the task
        /// update, and as the 10000 divisor that turns table rates into fractions, so a base value
        /// of 1500 becomes 0.15.
        /// </summary>
        public const int ENDLESS_SCENE = 10000;
        //玩家新手教学数据ID
        public const int ROOKIE_FINSH = 11;
        //玩家新手教学数据ID
        public const int ROOKIE_PACKAGE = 201;



        /// <summary>
        /// Scores an endless run. It charges buff 90005 by DefUse, sums time, hit, enemy and item
        /// score, and scales the sum by skill and random-buff rates and a once-per-day VIP bonus.
        /// It then rolls reward cards and credits coins and energy cans. It depends on
        /// player.buffList having been set by a start handler and nulls it at the end, so a second
        /// report for the same run gets MUTI_CALCU.
        /// </summary>
        [ServerHandler("game/gameCal")]
        public string caculation(string param)
        {
//			1. 待机时间--影响关数的难度
//			2. 获得随机道具--加积分 加能量精华 影响关数难度
//			3. 击败敌人--加积分
            Dictionary<int, StaticRewardRatioData> staticRatioData = CoreStaticDataManager.instance.m_dicStaticRewardRatioData;
            // Entries keyed 3 and 2 of the reward ratio table supply the per-hit and per-time
            // multipliers used in the score formula below.
            int HIT_SCORE = staticRatioData[3].num;
            int TIME_SCORE = staticRatioData[2].num;

            // LitJson maps the report's JSON fields onto GameReturn by name; LiveTime, HitEnermy,
            // the two lists and DefUse are read from it.
            GameReturn gameReturn = JsonMapper.ToObject<GameReturn>(param);
            int liveTime = gameReturn.LiveTime;
            int hitEnermy = gameReturn.HitEnermy;
            List<ItemReward> itemList = gameReturn.ItemList;
            List<EnermyReward> enermyList = gameReturn.EnermyList;
            int defUse = gameReturn.DefUse;
            POPlayerData player = PersistenceDataManager.Player;

            
            //          1. 被击中--影响关数的难度
            PackageMessage packageMessage = new PackageMessage();
            // DefUse is how many units of buff 90005 the run consumed. An entry holding at least
            // that many is reduced by it and reported in a BUFF_UPDATE, so 3 units with defUse 2
            // leave 1. If no entry can cover the amount, nothing is reduced and the handler
            // returns only DEF_BUFF_NOT_ENOUGH.
            if (defUse > 0)
            {
                List<Buff> buffs = player.Buffs;
                bool lackOfBuff = true;
                List<Buff> updateBuff = new List<Buff>();
                foreach (Buff buff in buffs)
                {
                    if (buff.buffId == 90005 && (buff.number - defUse) >= 0)
                    {
                        buff.number = buff.number - defUse;
                        lackOfBuff = false;
                        updateBuff.Add(buff);
                        
                        S2cBuffList s2cBuffList = new S2cBuffList();
                        s2cBuffList.buffs = updateBuff;
                        MessageBase messageBase = new MessageBase(MessageType.BUFF_UPDATE, s2cBuffList);
                        packageMessage.addMessage(messageBase);

                    }
                }
                if (lackOfBuff)
                {
                    MessageBase msgBase = MessageFactory.buildErrorMessage(ErrorMessageConstant.DEF_BUFF_NOT_ENOUGH);
                    packageMessage.addMessage(msgBase);
                    return JsonMapper.ToJson(packageMessage);
                }

            }

            // 使用Buff
            
            List<int> skillList = player.buffList;
            int score = 0;
            int scorefinnal = 0;
            
            int enermyScore = 0;
            int itemScore = 0;
            List<int> itemBack = new List<int>();
            // Null enemy lists score 0; see returnEnermyScore for the per-enemy sum.
            enermyScore = returnEnermyScore(enermyList);
            // Returns coin, energy can and score totals in slots 0, 1 and 2; the coin and can
            // totals are later raised by the VIP bonus and the credited reward cards before
            // reaching the player.
            int[] itemResult = returnItemResult(itemList, itemBack,player);
            itemScore = itemResult[2];
            int itemCoin = itemResult[0];
            int itemCan = itemResult[1];
            
            float coinRate = 0;
            float scoreRate = 0;
            Dictionary<int, StaticSkillData> staticSkillDatas = CoreStaticDataManager.instance.m_dicStaticSkillData;
            // buffList is only non-null between a start handler and the end of a score handler, so
            // a null here means this run has already been scored or never started.
            if (skillList == null)
            {
                MessageBase errorMessage = MessageFactory.buildErrorMessage(ErrorMessageConstant.MUTI_CALCU);
                packageMessage.addMessage(errorMessage);
                return JsonMapper.ToJson(packageMessage);
            }
            // Each active skill's first base property is read in ten-thousandths and added to
            // coinRate or scoreRate by its trigger type. Two score skills of 1000 and 500 give
            // scoreRate 0.15. The skill id must exist in the skill table, or the dictionary lookup
            // throws.
            foreach (int skillId in skillList)
            {
                int skillType = (int)staticSkillDatas[skillId].skillBasePropertys[0].e_tigerType;
                int baseValue = staticSkillDatas[skillId].skillBasePropertys[0].n_baseValue;

                if (skillType == GeneralConstant.COIN)
                {
                    coinRate += (float)baseValue / ENDLESS_SCENE;
                }
                else if (skillType == GeneralConstant.SCORE)
                {
                    scoreRate += (float)baseValue / ENDLESS_SCENE;
                }

            }
            //判断是否有随机运气道具，如果运气值不为0，则juduan
            if (player.RandomBuff != null && player.RandomBuff.buffId!=0)
            {
                int buffId = player.RandomBuff.buffId;
                //使用Buff
               
                int skillType = (int)staticSkillDatas[buffId].skillBasePropertys[0].e_tigerType;
                int baseValue = staticSkillDatas[buffId].skillBasePropertys[0].n_baseValue;

                if (skillType == GeneralConstant.COIN)
                {
                    coinRate += (float)baseValue /ENDLESS_SCENE;
                }
                else if (skillType == GeneralConstant.SCORE)
                {
                    scoreRate += (float)baseValue /ENDLESS_SCENE;
                }

                player.RandomBuff = null;
            }

            // Integer arithmetic throughout: with liveTime 60 and TIME_SCORE 2, 60*1000*2/10000
            // gives 12, and 4 hits at HIT_SCORE 3 add 12, for 24 before enemy and item score. Any
            // run short enough that liveTime*1000*TIME_SCORE is under 10000 earns 0 time score.
            score = liveTime * 1000*TIME_SCORE / ENDLESS_SCENE + hitEnermy * HIT_SCORE + enermyScore + itemScore;

            // The cast truncates toward zero, so a score of 24 with scoreRate 0.15 gives
            // (int)27.6, which is 27.
            scorefinnal = (int)(score * (1 + scoreRate));
            
            //          2. VIP额外奖励-包括积分，加成
            if (player.vipLevel > 0&&player.dailyData[DailyDataKeyConstant.VIP_FIRST_WIN]==0)
            {
                Dictionary<int,StaticVipData>vipMap = CoreStaticDataManager.instance.m_dicStaticVIPData;
                StaticVipData vipData = vipMap[player.vipLevel];
                int vipExpBonus = vipData.expPercent;
                int vipCoinBonus = vipData.goldPercent;
                // expPercent and goldPercent are in ten-thousandths: a value of 2000 turns a score
                // of 27 into (int)32.4, which is 32, and the same scaling applies to coins.
                scorefinnal = (int)(scorefinnal * (1 + (float)vipExpBonus / ENDLESS_SCENE));
                itemCoin = (int)(itemCoin * (1 + (float)vipCoinBonus / ENDLESS_SCENE));
                player.dailyData[DailyDataKeyConstant.VIP_FIRST_WIN] = 1;
            }
            
            // Overwritten with this run's final score whatever the previous value was.
            player.LastHighScore = scorefinnal;
      
            S2cFinalScore finalScore = new S2cFinalScore();
            // finalScore takes its coin and energy values here, before the reward cards are
            // credited, so the GAME_SCORE message excludes card rewards while the player totals
            // below include them.
            finalScore.score = scorefinnal;
            finalScore.coin = itemCoin;
            finalScore.energyCan = itemCan;
            finalScore.itemBack = itemBack;


			//随机三个奖励
			RewardCard[] rewardCards = getRewardCard(scorefinnal);
            // Adds slot 0, plus slot 1 for VIP players, into itemCoin and itemCan; item cards go
            // straight into player.items.
            upDateRewardCard(rewardCards,ref itemCoin,ref itemCan,player);
            
            // cardTemp and cardList both refer to this same array; getAllCards later reads
            // cardTemp to pay out slots 2 to 5.
            player.cardTemp = rewardCards;

            S2cCards s2cCards = new S2cCards();
            s2cCards.cards = rewardCards;
            player.cardList = rewardCards;
            packageMessage.addMessage(new MessageBase(MessageType.CARD, s2cCards));
            //更新 player的对应信息
            if (itemCoin > 0 || itemCan > 0)
            {
                Dictionary<PlayerSimpleInfo, int> updateMap = new Dictionary<PlayerSimpleInfo, int>();
                if (itemCoin > 0)
                {
                    player.coins = player.coins + itemCoin;
                    updateMap.Add(PlayerSimpleInfo.coins, player.coins);
                }
                if (itemCan > 0)
                {
                    player.energyCan = player.energyCan + itemCan;
                    updateMap.Add(PlayerSimpleInfo.energyCan, player.energyCan);
                }
                MessageBase pd = ParkourManager.getPlayerManager().buildPlayerSimpleInfoMessage(updateMap);
                packageMessage.addMessage(pd);
            }

            MessageBase MessageBase = new MessageBase(MessageType.GAME_SCORE, finalScore);
            // Ends the run; any further score report before a new start is answered with
            // MUTI_CALCU.
            player.buffList = null;
            //更新无尽金币
			ParkourManager.getTaskManager().updateTaskCompletedLevel(player.id,ENDLESS_SCENE);
            
            // Sends the whole item list, which includes any item cards just credited.
            S2cItemBack s2cItemBack = new S2cItemBack(player.items);
            MessageBase msg = new MessageBase(MessageType.ITEM_BACK,s2cItemBack);
            packageMessage.addMessage(msg);
			 
            ParkourManager.getTaskManager().updateTaskInfinityScore(udid,scorefinnal);
			
			
            // GAME_SCORE is appended last, after the card, player and item messages.
            packageMessage.addMessage(MessageBase);
            return JsonMapper.ToJson(packageMessage);
        }
        /// <summary>
        /// Credits the card in slot 0 for every player and the card in slot 1 only when vipLevel is
        /// above 0; slots 2 to 5 are left for getAllCards.
        /// </summary>
        private void upDateRewardCard(RewardCard[] rewardCards, ref int coin, ref int energyCan, POPlayerData player)
        {
            getRewardCard(rewardCards[0], ref coin, ref energyCan, player);
            if (player.vipLevel > 0)
            {
                getRewardCard(rewardCards[1], ref coin, ref energyCan, player);
            }
        }
        
		/// <summary>
		/// Coin and energy-can cards are added to the caller's running totals through the ref
		/// parameters rather than to the player. Item cards are merged into player.items: the
		/// amount is added to the first entry with the same id, or a new entry is appended when
		/// none exists.
		/// </summary>
		private void getRewardCard(RewardCard card, ref int coin, ref int energyCan, POPlayerData player)
		{
            if (card.rewardType == GeneralConstant.COIN)
            {
                coin += card.rewardAmount;
            }
            else if (card.rewardType == GeneralConstant.ENERGYCAN)
            {
                energyCan += card.rewardAmount;
            }
			else if(card.rewardType == GeneralConstant.ITEM)
			{
				List<ItemBack>items = player.items;
				bool isExist = true;
				foreach(ItemBack item in items)
				{
					if(item.itemId == card.rewardId)
					{
						item.number += card.rewardAmount;
						isExist = false;
						break;
					}
				}
				
				if(isExist)
				{
					ItemBack newItem = new ItemBack(card.rewardId,card.rewardAmount);
					items.Add(newItem);
				}
			}
		}
		
        /// <summary>
        /// Picks reward groups for the endless scene by score and builds the six-slot card array.
        /// The VIP card comes from one group range and the earned card from the normal range; the
        /// earned card's group also supplies the other cards.
        /// </summary>
        private RewardCard[] getRewardCard(int score)
        {
            Dictionary<int, StaticBattleSceneData> skMap = CoreStaticDataManager.instance.m_dicStaticBattleSceneData;
            StaticBattleSceneData scene = skMap[ENDLESS_SCENE];
            //获得奖励组最大与最小值
            int rewardIdDown = scene.rewardIdDown;
            int rewardIdUp = scene.rewardIdUp;
            
			Dictionary<int, List<StaticBattleRewardData>> rewardMap = CoreStaticDataManager.instance.m_dicStaticBattleRewardGroupData;

            //随机奖励需要选择的奖励组
            List<StaticBattleRewardData> randomRewards = new List<StaticBattleRewardData>();
            int vipDown = scene.vipExtraRewardDown;
            int vipUp = scene.vipExtraRewardUp;
            Debug.Log(" up " + vipUp + "   down   " + vipDown);
            // No break here, so the last group in the VIP range whose first entry has
            // conditionDown at or below the score wins. If none qualify, randomRewards stays empty
            // and randomReward returns a default object.
            for (int i = vipDown; i <= vipUp; i ++) {
                if (score >= rewardMap[i][0].conditionDown) {
                    randomRewards = rewardMap[i];
                }
            }

            StaticBattleRewardData vipBRReward = randomReward(randomRewards);
            //需要选择的vip额外奖励
            RewardCard vipCard = selectItem(vipBRReward);
            List<StaticBattleRewardData> selectCards = new List<StaticBattleRewardData>();
            Debug.Log("rewardDonw   " + rewardIdDown + "   readwardUP  " + rewardIdUp);
            // Groups in this range are expected in ascending conditionDown order: the loop keeps
            // the latest group the score reaches and stops at the first it does not. With
            // thresholds 0, 100 and 300 and a score of 150, it keeps the second group.
            for (int i = rewardIdDown; i <= rewardIdUp; i++)
            {

                Debug.Log("   i=" + i);
                Debug.Log("  count " + rewardMap[i].Count);
                if (score >= rewardMap[i][0].conditionDown)
                {

                    selectCards = rewardMap[i];
                   

                }
                else 
                {
                    break; 
                }
            }



            StaticBattleRewardData rBRReward = new StaticBattleRewardData();
            // The freshly constructed value is discarded; randomReward's result is what gets used.
            rBRReward = randomReward(selectCards);
			RewardCard cardGet = selectItem(rBRReward);
			Debug.Log("Reward get id "+ cardGet.rewardId + "  "+cardGet.rewardAmount);
            //需要选择的奖励
			RewardCard[] rewardCardsList = new RewardCard[6];

            // Fills and returns the same array that was passed in.
            rewardCardsList = returnRewardCard(rBRReward,vipCard,cardGet,rewardCardsList);
            
            return rewardCardsList;
        }



        /// <summary>
        /// Lays out the six cards: the earned card in slot 0, the VIP card in slot 1, and the five
        /// entries of the chosen reward row after them. The first entry equal to the earned card is
        /// left out, so four entries remain and fill slots 2 to 5.
        /// </summary>
        private RewardCard[] returnRewardCard(StaticBattleRewardData randomSelect, RewardCard vipCard, RewardCard cardGet, RewardCard[] rewardCards)
        {
            
            List<RewardCard> otherCard = new List<RewardCard>();
            int reward1Type = randomSelect.reward1Type;
            int reward1Id = randomSelect.reward1Id;
            int reward1Amount = randomSelect.reward1Amount;
            otherCard.Add(new RewardCard(reward1Type, reward1Id, reward1Amount));
            int reward2Type = randomSelect.reward2Type;
            int reward2Id = randomSelect.reward2Id;
            int reward2Amount = randomSelect.reward2Amount;
            otherCard.Add(new RewardCard(reward2Type, reward2Id, reward2Amount));
            int reward3Type = randomSelect.reward3Type;
            int reward3Id = randomSelect.reward3Id;
            int reward3Amount = randomSelect.reward3Amount;
            otherCard.Add(new RewardCard(reward3Type, reward3Id, reward3Amount));
            int reward4Type = randomSelect.reward4Type;
            int reward4Id = randomSelect.reward4Id;
            int reward4Amount = randomSelect.reward4Amount;
            otherCard.Add(new RewardCard(reward4Type, reward4Id, reward4Amount));
            int reward5Type = randomSelect.reward5Type;
            int reward5Id = randomSelect.reward5Id;
            int reward5Amount = randomSelect.reward5Amount;
            otherCard.Add(new RewardCard(reward5Type, reward5Id, reward5Amount));



            // A match needs type, id and amount all equal; only the first match is removed, so a
            // duplicate entry in the row still appears among the other cards.
            for (int i = 0; i < otherCard.Count; i++)
            {
                if (otherCard[i].rewardId == cardGet.rewardId && otherCard[i].rewardType == cardGet.rewardType&&otherCard[i].rewardAmount == cardGet.rewardAmount)
                {
                    otherCard.Remove(otherCard[i]);
                    break;
                }
            }

            rewardCards[0] = cardGet;
            rewardCards[1] = vipCard;
            int num = 2;
            foreach (RewardCard card in otherCard)
            {
                rewardCards[num] = card;
                num++;
            }
            
            return rewardCards;
        }


        /// <summary>
        /// Draws one of the row's five entries using its rate fields as ascending cumulative
        /// thresholds out of 10000, with the fifth entry as the fallback when ran reaches the
        /// fourth threshold.
        /// </summary>
        private RewardCard selectItem(StaticBattleRewardData randomSelect)
        {
            List<RewardCard> selectItems = new List<RewardCard>();
            int reward1Type = randomSelect.reward1Type;
            int reward1Id = randomSelect.reward1Id;
            int reward1Amount = randomSelect.reward1Amount;
            int reward1Rate = randomSelect.reward1Rate;
            
            selectItems.Add(new RewardCard(reward1Type, reward1Id, reward1Amount));
            int reward2Type = randomSelect.reward2Type;
            int reward2Id = randomSelect.reward2Id;
            int reward2Amount = randomSelect.reward2Amount;
            int reward2Rate = randomSelect.reward2Rate;
            
            selectItems.Add(new RewardCard(reward2Type, reward2Id, reward2Amount));
            int reward3Type = randomSelect.reward3Type;
            int reward3Id = randomSelect.reward3Id;
            int reward3Amount = randomSelect.reward3Amount;
            int reward3Rate = randomSelect.reward3Rate;
            
            selectItems.Add(new RewardCard(reward3Type, reward3Id, reward3Amount));
            int reward4Type = randomSelect.reward4Type;
            int reward4Id = randomSelect.reward4Id;
            int reward4Amount = randomSelect.reward4Amount;
            int reward4Rate = randomSelect.reward4Rate;
            selectItems.Add(new RewardCard(reward4Type, reward4Id, reward4Amount));
            int reward5Type = randomSelect.reward5Type;
            int reward5Id = randomSelect.reward5Id;
            int reward5Amount = randomSelect.reward5Amount;
            int reward5Rate = randomSelect.reward5Rate;
            selectItems.Add(new RewardCard(reward5Type, reward5Id, reward5Amount));
			RewardCard returnItem = new RewardCard();


            System.Random random = new System.Random();
            // ran is uniform in 0 to 9999.
            int ran = random.Next(10000);
            

			// With thresholds 2000, 5000, 7000 and 9000, ran 4321 fails the first test and passes
			// the second, giving the second entry. Any ran of 9000 or more gives the fifth entry.
			if (ran < reward1Rate) {
				returnItem.rewardType = reward1Type;
                returnItem.rewardId = reward1Id;
                returnItem.rewardAmount = reward1Amount;
			} else if (ran < reward2Rate) {
				returnItem.rewardType = reward2Type;
                returnItem.rewardId = reward2Id;
                returnItem.rewardAmount = reward2Amount;
			} else if (ran < reward3Rate) {
				returnItem.rewardType = reward3Type;
                returnItem.rewardId = reward3Id;
                returnItem.rewardAmount = reward3Amount;
			} else if (ran < reward4Rate) {
				returnItem.rewardType = reward4Type;
                returnItem.rewardId = reward4Id;
                returnItem.rewardAmount = reward4Amount;
			} else {
				returnItem.rewardType = reward5Type;
                returnItem.rewardId = reward5Id;
                returnItem.rewardAmount = reward5Amount;
			}
            return returnItem;
        }

        /// <summary>
        /// Rolls 0 to 9999 and returns the last row in the group whose conditionRate exceeds the
        /// roll. With rates 10000, 5000 and 2000 and a roll of 3000, the first two rows qualify and
        /// the second is returned. An empty group, or a roll no row exceeds, yields a newly
        /// constructed default row.
        /// </summary>
        private StaticBattleRewardData randomReward(List<StaticBattleRewardData> rewardList)
        {
            System.Random random = new System.Random();
            int ran = random.Next(10000);
            StaticBattleRewardData returnRewrad = new StaticBattleRewardData();
            foreach (StaticBattleRewardData reward in rewardList)
            {
                if (ran < reward.conditionRate)
                {
                    returnRewrad = reward;
                }
            }
            return returnRewrad;
        }



        /// <summary>
        /// Starts an endless run. It resets the pending cards and advances the random buff's
        /// one-run lifecycle. It decrements every timed buff other than 90005 and records their ids
        /// in buffList for the score handler. It then charges 5 power and reports the remaining
        /// revive count.
        /// </summary>
        [ServerHandler("game/start")]
        public string StartGame(string param)
        {
            PackageMessage packageMessage = new PackageMessage();
            POPlayerData player = PersistenceDataManager.Player;
			// Clears any unclaimed cards from the previous run; getAllCards only sees the cards
			// rolled for the run started here.
			player.cardTemp = new  RewardCard[6];
            // 检查  Buff 如果Buff不为0, 则减一
            List<Buff> buffs = player.Buffs;
            // A random buff arriving with any number other than -1 is marked -1 for this run; one
            // still at -1 on the next start was never consumed by a score handler and is dropped.
            if (player.RandomBuff == null || player.RandomBuff.number == -1)
            {
                player.RandomBuff = null;
            }
            else
            {
                player.RandomBuff.number = -1;
            }
            List<Buff> updateBuff = new List<Buff>();
            player.buffList = new List<int>();
            foreach (Buff buff in buffs)
            {
                // Each buff other than 90005 with units left loses one unit per start, and its id
                // goes into buffList, where caculation reads the rate bonuses; buff 90005 is
                // instead consumed by DefUse in the score handlers.
                if (buff.buffId != 90005 && buff.number > 0)
                {
                    buff.number = buff.number - 1;
                    updateBuff.Add(buff);
                    player.buffList.Add(buff.buffId);
                }
            }
            S2cBuffList s2cBuffList = new S2cBuffList(updateBuff);
            MessageBase messageBase = new MessageBase(MessageType.BUFF_UPDATE, s2cBuffList);
            packageMessage.addMessage(messageBase);
            // 检查体力
            int powerTime = -1;
            // Returns the power value after time-based recovery and gives the time value for the
            // client through powerTime.
            int power = ParkourManager.getPlayerManager().calculateRecoveryPower(player.power, player.maxPower, DateTime.Parse(player.recoveryTime), out powerTime);
            // A run costs 5 power; with less, the reply is only the POWER_NOT_ENOUGH error, but
            // the buff changes above have already been made.
            if (power >= 5)
            {
                player.power = power - 5;
                Dictionary<PlayerSimpleInfo, int> updateMap = new Dictionary<PlayerSimpleInfo, int>();
                updateMap.Add(PlayerSimpleInfo.power, player.power);
                // Called again after the deduction only to refresh powerTime for the message; its
                // return value is not used.
                ParkourManager.getPlayerManager().calculateRecoveryPower(player.power, player.maxPower, DateTime.Parse(player.recoveryTime), out powerTime);
                MessageBase messageBasePlay = ParkourManager.getPlayerManager().buildPlayerSimpleInfoMessage(updateMap, powerTime);
                packageMessage.addMessage(messageBasePlay);
            }
            else 
            {
                MessageBase errorMessage = MessageFactory.buildErrorMessage(ErrorMessageConstant.POWER_NOT_ENOUGH);
                packageMessage.addMessage(errorMessage);
                return JsonMapper.ToJson(packageMessage);
            }

            MessageBase sencMsg = new MessageBase(MessageType.START_SUCCESS, new ResultCode(1));
            packageMessage.addMessage(sencMsg);
            //添加剩余复活次数
            int reviveTimes = player.dailyData[DailyDataKeyConstant.REBORN];

            // The daily revive count is cast to ushort for ResultCode, so it must stay in 0 to
            // 65535.
            MessageBase revieTime = new MessageBase(MessageType.REBORN_TIME, new ResultCode((ushort)reviveTimes));
            packageMessage.addMessage(revieTime);

            return JsonMapper.ToJson(packageMessage);
        }
        //计算敌人得分
        private int returnEnermyScore(List<EnermyReward> enermyList)
        {
            int returnScore = 0;
            Dictionary<int, StaticNpcData> npcMap = CoreStaticDataManager.instance.m_dicStaticNpcData;

            // A null list scores 0. Each entry adds its number times the NPC's kill score, so 9 of
            // an NPC with kill score 5 add 45. Every id must exist in the NPC table or the lookup
            // throws.
            if (enermyList != null)
            {
                foreach (EnermyReward enermy in enermyList)
                {
                    int enermyId = enermy.EnermyId;
                    int killScore = npcMap[enermyId].n_killScore;
                    returnScore += enermy.Number * killScore;
                }
            }
            return returnScore;
        }

        private int[] returnItemResult(List<ItemReward> itemList, List<int> randomItemBack,POPlayerData player)
        {
            // Slot layout is fixed and read by position in both score handlers: 0 is coins, 1 is
            // energy cans, 2 is score.
            int[] returnResult = new int[3];// 0 coin 1 can 2 score
            int scoreItem = 0;
            int coin = 0;
            int addCan = 0;
            Dictionary<int, StaticPropData> itemMap = CoreStaticDataManager.instance.m_dicStaticPropData;
            Dictionary<int, StaticSkillData> skillMap = CoreStaticDataManager.instance.m_dicStaticSkillData;
            if (itemList != null)
            {
                // Each picked-up item resolves to a skill through its prop data. The skill's first
                // base value times the pickup count goes into the total matching its trigger type;
                // other trigger types contribute nothing.
                foreach (ItemReward item in itemList)
                {
                    int tigerId = item.ItemId;
                    StaticPropData itemData = itemMap[tigerId];
                    StaticSkillData skillData = skillMap[itemData.n_SkillID];

                    int skillType = (int)skillData.skillBasePropertys[0].e_tigerType;
                    // Two pickups of a coin item with base value 50 add 100 coins.
                    int baseValue = skillData.skillBasePropertys[0].n_baseValue * item.number;
                    if (skillType == GeneralConstant.COIN)
                    {
                        coin += baseValue;
                    }
                    else if (skillType == GeneralConstant.ENERGYCAN)
                    {
                        addCan += baseValue;
                    }
                    else if (skillType == GeneralConstant.SCORE)
                    {
                        scoreItem += baseValue;
                    }

                }
            }
            returnResult[0] = coin;
            returnResult[1] = addCan;
            returnResult[2] = scoreItem;
            return returnResult;
        }


        /// <summary>
        /// Adds a single unit of itemId to player.items, incrementing the first matching entry or
        /// appending a new entry of 1.
        /// </summary>
        private void addItem(POPlayerData player, int itemId)
        {
			List<ItemBack> items = player.items;

			bool isExist = true;
			foreach(ItemBack item in items)
			{
				if(item.itemId == itemId)
				{
					item.number += 1;
					isExist = false;
					break;
				}
			}
			
			if(isExist)
			{
				ItemBack newItem = new ItemBack(itemId,1);
				items.Add(newItem);
			}
        }



        //         {
        //         "id":"-1"
        //         }

        [ServerHandler("game/startGameScene")]
        public string StartGameScene(string param)
        {
            // Starts a levelled scene run. It refuses scenes above player.battleScene, then
            // charges 5 power. Only after the power check does it advance the random buff,
            // decrement timed buffs and fill buffList.
            PackageMessage packageMessage = new PackageMessage();
            POPlayerData player = PersistenceDataManager.Player;

            JsonData jsonData = JsonMapper.ToObject(param);
            // The id arrives as a JSON value and is cast to int; a missing "id" key makes the
            // LitJson lookup throw.
            int sceneId = (int)jsonData["id"];
            // battleScene is the highest unlocked scene; with battleScene 3, scene 4 is refused
            // with SCENE_LOCK and nothing is charged.
            if (sceneId > player.battleScene)
            {
                MessageBase errorMessage = MessageFactory.buildErrorMessage(ErrorMessageConstant.SCENE_LOCK);
                packageMessage.addMessage(errorMessage);
                return JsonMapper.ToJson(packageMessage);
            }


            // 检查体力
            int powerTime = -1;
            int power = ParkourManager.getPlayerManager().calculateRecoveryPower(player.power, player.maxPower, DateTime.Parse(player.recoveryTime), out powerTime);
            if (power >= 5)
            {
                // 检查  Buff 如果Buff不为0, 则减一
                List<Buff> buffs = player.Buffs;
                // Same random buff lifecycle as in StartGame: marked -1 for this run, dropped if
                // still marked from an earlier one.
                if (player.RandomBuff == null || player.RandomBuff.number == -1)
                {
                    player.RandomBuff = null;
                }
                else
                {
                    player.RandomBuff.number = -1;
                }
                List<Buff> updateBuff = new List<Buff>();
                player.buffList = new List<int>();

                foreach (Buff buff in buffs)
                {
                    if (buff.buffId != 90005 && buff.number > 0)
                    {
                        buff.number = buff.number - 1;
                        updateBuff.Add(buff);
                        player.buffList.Add(buff.buffId);
                    }
                }
                S2cBuffList s2cBuffList = new S2cBuffList(updateBuff);
                MessageBase mesBase = new MessageBase(MessageType.BUFF_UPDATE, s2cBuffList);
                packageMessage.addMessage(mesBase);
                // 更新体力

                player.power = power - 5;
                Dictionary<PlayerSimpleInfo, int> updateMap = new Dictionary<PlayerSimpleInfo, int>();
                updateMap.Add(PlayerSimpleInfo.power, player.power);
                // Return value ignored; the call only refreshes powerTime after the 5-power
                // deduction.
                ParkourManager.getPlayerManager().calculateRecoveryPower(player.power, player.maxPower, DateTime.Parse(player.recoveryTime), out powerTime);
                MessageBase messageBasePlay = ParkourManager.getPlayerManager().buildPlayerSimpleInfoMessage(updateMap, powerTime);
                packageMessage.addMessage(messageBasePlay);
            }
            else
            {
                MessageBase errorMessage = MessageFactory.buildErrorMessage(ErrorMessageConstant.POWER_NOT_ENOUGH);
                packageMessage.addMessage(errorMessage);
				return JsonMapper.ToJson(packageMessage);
            }
            MessageBase messageBase = new MessageBase(MessageType.START_SCENE_SUCCESS, new ResultCode(1));
            packageMessage.addMessage(messageBase);
            int reviveTimes = player.dailyData[DailyDataKeyConstant.REBORN];
            MessageBase revieTime = new MessageBase(MessageType.REBORN_TIME, new ResultCode((ushort)reviveTimes));
            packageMessage.addMessage(revieTime);
			// Clears pending cards after all checks pass, so a refused start leaves the previous
			// run's cards claimable.
			player.cardTemp = new  RewardCard[6];
            return JsonMapper.ToJson(packageMessage);
        }
        // 关卡游戏结束后数据
        //     {
        //         "LiveTime":"3",
        //         "HitEnermy":"0",
        //         "ItemList":
        //            [
        //                {"ItemId":"101","number":"2"},
        //                {"ItemId":"102","number":"4"}
        //            ],
        //        "EnermyList":
        //            [
        //                {"EnermyId":"101","number":"9"},
        //                {"EnermyId":"102","number":"2"}
        //            ],
        //     "star":"1",
        //     "levelID":"1"
        //    }

        [ServerHandler("game/sceneCal")]
        public string sceneCaculation(string param)
        {
            // Scores a levelled scene run. It charges buff 90005 like caculation, computes the
            // score with the same formula but without rate multipliers, and rates it in stars
            // against the scene's three conditions. For a rating above zero it unlocks the next
            // scene, records the best star count, grants a first-time three-star bonus and rolls
            // reward cards. Coin and energy-can totals are credited whatever the rating.
            Dictionary<int, StaticRewardRatioData> staticRatioData = CoreStaticDataManager.instance.m_dicStaticRewardRatioData;
            int HIT_SCORE = staticRatioData[3].num;
            int TIME_SCORE = staticRatioData[2].num;

            POPlayerData player = PersistenceDataManager.Player;
            PackageMessage packageMessage = new PackageMessage();

            GameReturn gameReturn = JsonMapper.ToObject<GameReturn>(param);
            int liveTime = gameReturn.LiveTime;
            int hitEnermy = gameReturn.HitEnermy;
            List<ItemReward> itemList = gameReturn.ItemList;
            List<EnermyReward> enermyList = gameReturn.EnermyList;
            int defUse = gameReturn.DefUse;
            //          1. 被击中--影响关数的难度
            if (defUse > 0)
            {
                List<Buff> buffs = player.Buffs;
                bool lackOfBuff = true;
                List<Buff> updateBuff = new List<Buff>();
                foreach (Buff buff in buffs)
                {
                    if (buff.buffId == 90005 && (buff.number - defUse) >= 0)
                    {
                        buff.number = buff.number - defUse;
                        lackOfBuff = false;
                        updateBuff.Add(buff);

                        S2cBuffList s2cBuffList = new S2cBuffList();
                        s2cBuffList.buffs = updateBuff;
                        MessageBase messageBase = new MessageBase(MessageType.BUFF_UPDATE, s2cBuffList);
                        packageMessage.addMessage(messageBase);

                    }
                }
                if (lackOfBuff)
                {
                    MessageBase msgBase = MessageFactory.buildErrorMessage(ErrorMessageConstant.DEF_BUFF_NOT_ENOUGH);
                    packageMessage.addMessage(msgBase);
                    return JsonMapper.ToJson(packageMessage);
                }

            }

            int levelID = gameReturn.levelID;
            // With no boss killed, the reported fight time is zeroed so it cannot satisfy a
            // KILL_BOSS_TIME condition.
            if (gameReturn.killBossCount == 0)
            {
                gameReturn.bossFightTime = 0;
            }

            Dictionary<int, StaticBattleSceneData> sceneMap = CoreStaticDataManager.instance.m_dicStaticBattleSceneData;
            // levelID is used both as the battle scene key here and, minus one, as the index into
            // starGet and scene, so levels are numbered from 1.
            StaticBattleSceneData sceneReward = sceneMap[levelID];
            float score = 0;
            int enermyScore = 0;
            int itemScore = 0;
            List<int> itemBack = new List<int>();
            enermyScore = returnEnermyScore(enermyList);
            int[] itemResult = returnItemResult(itemList, itemBack, player);
            itemScore = itemResult[2];
            int itemCoin = itemResult[0];
            int itemCan = itemResult[1];
            Dictionary<int, StaticSkillData> staticSkillDatas = CoreStaticDataManager.instance.m_dicStaticSkillData;

            // Computed in int and then stored in the float, so the same truncation as in
            // caculation applies; no skill, random buff or VIP multiplier is used for scenes.
            score = liveTime * 1000 * TIME_SCORE / ENDLESS_SCENE + hitEnermy * HIT_SCORE + enermyScore + itemScore;

            S2cFinalScore finalScore = new S2cFinalScore();
            finalScore.score = (int)score;
            finalScore.coin = itemCoin;
            finalScore.energyCan = itemCan;
            finalScore.itemBack = itemBack;
            // Uses the integer score for SCENE_SCORE conditions; the count can then be forced to 0
            // by the finish check below.
            int star = caculateStar(gameReturn, sceneReward, (int)score);

            //服务器判断最终星数
            Dictionary<int, List<StaticBattleRewardData>> staticMap = CoreStaticDataManager.instance.m_dicStaticBattleRewardGroupData;


            // A run the client reports as unfinished earns no stars, no cards and no unlock,
            // though its coin and can totals are still credited further down.
            if (gameReturn.finish == 0)
            {
                star = 0;
            }


            if (star != 0)
            {

                player.MaxLevelUpdate();
                //保存玩家信息
                if (levelID >= player.battleScene)
                {
                    // Unlocks the next scene only when this level is the current frontier or
                    // beyond; replaying an earlier level leaves battleScene unchanged.
                    player.battleScene = levelID + 1;
                }
                // Keeps the best star count for the level; a lower result never overwrites it.
                if (star >= player.starGet[levelID-1].star)
                {
                    player.starGet[levelID-1].star = star;
                }

                SceneStar sceneStar = new SceneStar(levelID, star);
                MessageBase mb = new MessageBase(MessageType.STAR_UPDATE, sceneStar);
                packageMessage.addMessage(mb);

                // scene[levelID - 1] works as a once-only flag, so the three-star bonus is granted
                // only the first time a level reaches 3 stars.
                if (star == 3 && player.scene[levelID - 1] == 0)
                {
                    int threeStarId = sceneReward.threeStarRewardId;
                    // The bonus uses the first row of the group named by threeStarRewardId; all
                    // five of its rewards are granted, with no roll.
                    List<StaticBattleRewardData> threeStarSelect = staticMap[threeStarId];
                    StaticBattleRewardData threeStar = threeStarSelect[0];
                    Debug.Log("传入前 " + player.energyCan);
                    updateThreeStarExtra(threeStar, player, ref itemCoin, ref itemCan);
                    Debug.Log("传入后 " + player.energyCan);
                    player.scene[levelID - 1] = 1;
                    MessageBase threeMes = new MessageBase(MessageType.THREE_STAR_EXTRA, new S2cIntMessage( threeStar.id));
                    Debug.Log("three star extra " +  threeStar.id);
                    packageMessage.addMessage(threeMes);
                }
                

            }
            else
            {
                SceneStar sceneStar = new SceneStar(levelID, star);
                MessageBase mb = new MessageBase(MessageType.STAR_UPDATE, sceneStar);
                packageMessage.addMessage(mb);
            }




            //获得奖励组最大与最小值
            int rewardIdUp = sceneReward.rewardIdUp;
            int rewardIdDown = sceneReward.rewardIdDown;

            //随机奖励需要选择的奖励组
            List<StaticBattleRewardData> randomRewards = new List<StaticBattleRewardData>();
            // Keeps the last group in the scene's range whose first row spans the star count, from
            // conditionDown to conditionUp inclusive; with no match, randomReward returns a
            // default row.
            for (int i = rewardIdDown; i <= rewardIdUp; i++)
            {
                StaticBattleRewardData pdReward = staticMap[i][0];

                if (pdReward.conditionDown <= star && pdReward.conditionUp >= star)
                {
                    randomRewards = staticMap[i];
                }
            }

            StaticBattleRewardData selectReward = randomReward(randomRewards);
            //需要选择的奖励
            RewardCard selectCard = selectItem(selectReward);

            int vipDown = sceneReward.vipExtraRewardDown;
            int vipUp = sceneReward.vipExtraRewardUp;
            List<StaticBattleRewardData> vipRewardList = new List<StaticBattleRewardData>();
            // Same inclusive star range test for the VIP group; the last matching group wins.
            for (int i = vipDown; i <= vipUp; i++) {
                StaticBattleRewardData vipReward = staticMap[i][0];
                if (star >= vipReward.conditionDown && star <= vipReward.conditionUp)
                {
                    vipRewardList = staticMap[i];
                }
            }
            StaticBattleRewardData vipSelctReward = randomReward(vipRewardList);
            RewardCard vipCard = selectItem(vipSelctReward);

            //需要选择的奖励
            RewardCard[] rewardCardsList = new RewardCard[6];
            // Cards, their credit and the task update happen only for a rated run, but the two
            // rolls above happen regardless.
            if (star != 0)
            {

                // returnRewardCard fills and returns rewardCardsList itself, so rewardCards and
                // rewardCardsList are the same array from here on.
                RewardCard[] rewardCards = returnRewardCard(selectReward, vipCard, selectCard, rewardCardsList);
                // Credits slot 0, plus slot 1 for VIP players, into the running totals before they
                // are written to the player below.
                upDateRewardCard(rewardCardsList, ref itemCoin, ref itemCan, player);
                player.cardTemp = rewardCards;

                S2cCards s2cCards = new S2cCards();
                s2cCards.cards = rewardCardsList;
                
                player.cardList = rewardCardsList;
                packageMessage.addMessage(new MessageBase(MessageType.CARD, s2cCards));

                //更新任务

                ParkourManager.getTaskManager().updateTaskCompletedLevel(player.id, levelID);
            }




            //更新 player的对应信息
            if (itemCoin > 0 || itemCan > 0)
            {
                Dictionary<PlayerSimpleInfo, int> updateMap = new Dictionary<PlayerSimpleInfo, int>();
                if (itemCoin > 0)
                {
                    player.coins = player.coins + itemCoin;
                    updateMap.Add(PlayerSimpleInfo.coins, player.coins);
                }

                if (itemCan > 0)
                {
                    player.energyCan = player.energyCan + itemCan;
                    updateMap.Add(PlayerSimpleInfo.energyCan, player.energyCan);
                }
                MessageBase pd = ParkourManager.getPlayerManager().buildPlayerSimpleInfoMessage(updateMap);
                packageMessage.addMessage(pd);
            }

            MessageBase MessageBase = new MessageBase(MessageType.GAME_SCORE, finalScore);


            // Ends the run so a repeated score report fails the DefUse or later checks of the next
            // start cycle.
            player.buffList = null;
            S2cItemBack s2cItemBack = new S2cItemBack(player.items);
            MessageBase msg = new MessageBase(MessageType.ITEM_BACK, s2cItemBack);
            packageMessage.addMessage(msg);

            packageMessage.addMessage(MessageBase);
            return JsonMapper.ToJson(packageMessage);
        }

        /// <summary>
        /// Grants every non-zero-type reward of a fixed row. Coins and energy cans go into the
        /// caller's running totals; items go directly into player.items.
        /// </summary>
        private void updateThreeStarExtra(StaticBattleRewardData threeStar, POPlayerData player, ref int coin, ref int energyCan)
        {
            int reward1Type = threeStar.reward1Type;
            int reward1Id = threeStar.reward1Id;
            int reward1Amount = threeStar.reward1Amount;
            int reward2Type = threeStar.reward2Type;
            int reward2Id = threeStar.reward2Id;
            int reward2Amount = threeStar.reward2Amount;
            int reward3Type = threeStar.reward3Type;
            int reward3Id = threeStar.reward3Id;
            int reward3Amount = threeStar.reward3Amount;
            int reward4Type = threeStar.reward4Type;
            int reward4Id = threeStar.reward4Id;
            int reward4Amount = threeStar.reward4Amount;
            int reward5Type = threeStar.reward5Type;
            int reward5Id = threeStar.reward5Id;
            int reward5Amount = threeStar.reward5Amount;

            if (reward1Type != 0) {
                addItem(reward1Type, reward1Amount, reward1Id, ref coin, ref energyCan, player);
            }
            if (reward2Type != 0)
            {
                addItem(reward2Type, reward2Amount, reward2Id, ref coin, ref energyCan, player);
            }
            if (reward3Type != 0)
            {
                addItem(reward3Type, reward3Amount, reward3Id, ref coin, ref energyCan, player);
            }
            if (reward4Type != 0)
            {
                addItem(reward4Type, reward4Amount, reward4Id, ref coin, ref energyCan, player);
            }
            if (reward5Type != 0)
            {
                addItem(reward5Type, reward5Amount, reward5Id, ref coin, ref energyCan, player);
            }
        }

        /// <summary>
        /// Coin and energy amounts only change the caller's totals through ref; the player's own
        /// fields are updated later by the score handler. Item amounts merge into the first
        /// matching player.items entry or create a new one.
        /// </summary>
        private void addItem(int itemType, int itemNumber, int itemId, ref int coin, ref int energyCan, POPlayerData player)
        {
            if (itemType == GeneralConstant.COIN)
            {
                coin += itemNumber;
            }
            else if (itemType == GeneralConstant.ENERGYCAN)
            {
                energyCan += itemNumber;
                Debug.Log(" eneregy can " + itemNumber);
                Debug.Log(" player.enrgyCan  " + player.energyCan);
            }
            else if (itemType == GeneralConstant.ITEM)
            {
                List<ItemBack> items = player.items;
                bool isExist = true;
                foreach (ItemBack item in items)
                {
                    if (item.itemId == itemId)
                    {
                        item.number += itemNumber;
                        isExist = false;
                        break;
                    }
                }

                if (isExist)
                {
                    ItemBack newItem = new ItemBack(itemId, itemNumber);
                    items.Add(newItem);
                }
            }

        }

        /// <summary>
        /// Evaluates the scene's one-, two- and three-star conditions independently and adds them
        /// up. The count is not tied to order, so meeting only the third condition still gives 1
        /// star.
        /// </summary>
        private int caculateStar(GameReturn gameReturn, StaticBattleSceneData sceneReward, int score) {
            int star = 0;
            int oneStarCoditionType = sceneReward.oneStarCoditionType;
            int oneStarConditionId = sceneReward.oneStarConditionId;
            int oneStarConditionBehaviour = sceneReward.oneStarConditionBehaviour;
            int oneStarConditionNumber = sceneReward.oneStarConditionNumber;
            int twoStarCoditionType = sceneReward.twoStarCoditionType;
            int twoStarConditionId = sceneReward.twoStarConditionId;
            int twoStarConditionBehaviour = sceneReward.twoStarConditionBehaviour;
            int twoStarConditionNumber = sceneReward.twoStarConditionNumber;
            int threeStarCoditionType = sceneReward.threeStarCoditionType;
            int threeStarConditionId = sceneReward.threeStarConditionId;
            int threeStarConditionBehaviour = sceneReward.threeStarConditionBehaviour;
            int threeStarConditionNumber = sceneReward.threeStarConditionNumber;
            // Each call returns the count passed in plus whatever its condition adds.
            star = caculateStar(gameReturn, oneStarCoditionType, oneStarConditionId, oneStarConditionBehaviour, oneStarConditionNumber, star,score);
            star = caculateStar(gameReturn, twoStarCoditionType, twoStarConditionId, twoStarConditionBehaviour, twoStarConditionNumber, star, score);
            star = caculateStar(gameReturn, threeStarCoditionType, threeStarConditionId, threeStarConditionBehaviour, threeStarConditionNumber, star, score);
            return star;
            
        }

        /// <summary>
        /// Adds to star when one condition holds. Numeric conditions are compared by behaviour
        /// code: 5 requires the run value to be at most the target, 2 requires it to be at least
        /// the target, and other codes add nothing. Kill-enemy and get-item conditions add one for
        /// each list entry that matches, so a single condition can add more than one.
        /// </summary>
        private int caculateStar(GameReturn gameReturn, int starConditionType, int starId, int starConditionBehaviour, int starConditionNumber, int star, int score) {

            List<int>haveNumberTypes = new List<int>();
            haveNumberTypes.Add(GeneralConstant.KILL_BOSS);
            haveNumberTypes.Add(GeneralConstant.REBORN_TIME);
            haveNumberTypes.Add(GeneralConstant.GET_HIT);
            haveNumberTypes.Add(GeneralConstant.SCENE_SCORE);
            haveNumberTypes.Add(GeneralConstant.COMBO_TIME);
            // For these five types, the run value comes from selectValue; SCENE_SCORE uses the
            // computed score, so score 620 against behaviour 2 and target 500 adds a star.
            if(haveNumberTypes.Contains(starConditionType)){
            
                        if (starConditionBehaviour == 5)
                        {
                            int conditionValue = selectValue(gameReturn, starConditionType, score);

                            if (conditionValue <= starConditionNumber)
                            {
                                star++;
                            }

                        }
                        else if (starConditionBehaviour == 2)
                        {
                            int conditionValue = selectValue(gameReturn, starConditionType, score);
                            if (conditionValue >= starConditionNumber)
                            {
                                star++;
                            }
                        }

             
            }else if(starConditionType == GeneralConstant.KILL_BOSS_TIME){
                // Boss fight time counts only under behaviour 5 and only when a boss was killed;
                // otherwise the zeroed fight time would pass any at-most target.
                if (starConditionBehaviour == 5&& gameReturn.killBossCount!=0)
                {
                    int conditionValue = selectValue(gameReturn, starConditionType, score);

                    if (conditionValue <= starConditionNumber)
                    {
                        star++;
                    }

                }
            }else if(starConditionType == GeneralConstant.KILL_ENERMY_TYPE){
               
                List<EnermyReward> enermyList = gameReturn.enermyList ?? new List<EnermyReward>();
                // A starId of 0 sums all kills regardless of enemy: kills of 9 and 2 against a
                // target of 10 add a star.
                if (starId == 0)
                {
                    int sum = 0;
                    foreach (EnermyReward enermy in enermyList)
                    {
                        sum += enermy.number;
                    }
                    if (sum >= starConditionNumber)
                    {
                        star++;
                    }
                }
                // Also adds one for each entry whose enemy id equals starId with at least the
                // target count.
                foreach (EnermyReward enermy in enermyList)
                {
                    if (enermy.enermyId == starId && enermy.number >= starConditionNumber)
                    {
                        star++;
                    }
                }
            }else if(starConditionType == GeneralConstant.GET_ITEM){
                // A null item list counts as empty; each entry with the target item id and enough
                // pickups adds a star.
                List<ItemReward> itemList = gameReturn.itemList ?? new List<ItemReward>();
                foreach (ItemReward item in itemList)
                {
                    if (item.itemId == starId && item.number >= starConditionNumber)
                    {
                        star++;
                    }
                }
            }

            return star;

        }

        /// <summary>
        /// Maps a condition type to the run value it is compared against; unknown types yield 0.
        /// </summary>
        private int selectValue(GameReturn gameReturn, int starConditionType, int score) {
            int conditionValue = 0;
            
            if (starConditionType == GeneralConstant.KILL_BOSS)
            {
                conditionValue = gameReturn.killBossCount;
            }
            else if (starConditionType == GeneralConstant.REBORN_TIME)
            {
                conditionValue = gameReturn.reliveCount;
            }
            else if (starConditionType == GeneralConstant.GET_HIT)
            {
                conditionValue = gameReturn.getHitCount;
            }
            else if (starConditionType == GeneralConstant.SCENE_SCORE)
            {
                conditionValue = score;
            }
            else if (starConditionType == GeneralConstant.COMBO_TIME)
            {
                conditionValue = gameReturn.maxComboCount;
            }
            else if (starConditionType == GeneralConstant.KILL_BOSS_TIME)
            {
                conditionValue = gameReturn.bossFightTime;
            }
            return conditionValue;
        }


        //         {
        //             "id":"1"
        //         }

        [ServerHandler("game/getStarReward")]
        public string getStarReward(string param)
        {
            // Claims a star-total reward tier. The player's stars are summed over all levels, and
            // the tier's five rewards are paid straight into the player record. The claim is
            // recorded as the tier's starNumber.
            PackageMessage packageMessage = new PackageMessage();
            JsonData jsonData = JsonMapper.ToObject(param);
            // The id arrives as a JSON value and must be a key of the star reward table, or the
            // lookup throws.
            int id = (int)jsonData["id"];
            Dictionary<int, StaticStarRewardData> rewardMap = CoreStaticDataManager.instance.m_dicStaticStarRewardData;
            StaticStarRewardData reward = rewardMap[id];
            POPlayerData player = PersistenceDataManager.Player;

            int starNumber = reward.starNumber;
            int allstar = 0;
            // Uses the best star count stored per level, so replays never add more.
            foreach (SceneStar sceneStar in player.starGet)
            {
                allstar += sceneStar.star;
            }
            // starRewardGet holds the highest claimed threshold. With 14 stars and tiers at 10 and
            // 20, claiming 10 sets it to 10; 20 fails until the total reaches 20. Once a higher
            // tier is claimed, every tier at or below it fails this test.
            if (allstar >= starNumber && player.starRewardGet < starNumber)
            {
                player.starRewardGet = starNumber;

                int reward1Type = reward.reward1Type;
                int reward1Id = reward.reward1Id;
                int reward1Number = reward.reward1Number;
                int reward2Type = reward.reward2Type;
                int reward2Id = reward.reward2Id;
                int reward2Number = reward.reward2Number;
                int reward3Type = reward.reward3Type;
                int reward3Id = reward.reward3Id;
                int reward3Number = reward.reward3Number;
                int reward4Type = reward.reward4Type;
                int reward4Id = reward.reward4Id;
                int reward4Number = reward.reward4Number;
                int reward5Type = reward.reward5Type;
                int reward5Id = reward.reward5Id;
                int reward5Number = reward.reward5Number;
                Dictionary<PlayerSimpleInfo, int> updatMap = new Dictionary<PlayerSimpleInfo, int>();
                S2cBagpackUpdate s2cItemBack = new S2cBagpackUpdate();
                // Rewards with type 0 are empty slots and are skipped.
                if (reward1Type != 0)
                {

                    addItem(reward1Type, reward1Number, reward1Id, updatMap, player, s2cItemBack);
                }
                if (reward2Type != 0)
                {
                    addItem(reward2Type, reward2Number, reward2Id, updatMap, player,  s2cItemBack);
                }
                if (reward3Type != 0)
                {
                    addItem(reward3Type, reward3Number, reward3Id, updatMap, player, s2cItemBack);
                }
                if (reward4Type != 0)
                {
                    addItem(reward4Type, reward4Number, reward4Id, updatMap, player, s2cItemBack);
                }
                if (reward5Type != 0)
                {
                    addItem(reward5Type, reward5Number, reward5Id, updatMap, player, s2cItemBack);
                }
                // Only non-empty updates are sent, so a tier of items alone sends no simple-info
                // message.
                if (updatMap.Count > 0)
                {
                    MessageBase messageBase = ParkourManager.getPlayerManager().buildPlayerSimpleInfoMessage(updatMap);
                    packageMessage.addMessage(messageBase);
                }
                if (s2cItemBack.itemBack.Count > 0)
                {
                    MessageBase messageBase = new MessageBase(MessageType.BAGPACK_UPDATE, s2cItemBack);
                    packageMessage.addMessage(messageBase);
                }
                MessageBase message = new MessageBase(MessageType.STAR_TOTAL_GET, new ResultCode((ushort)player.starRewardGet));
                packageMessage.addMessage(message);
            }
            else
            {
                MessageBase messageBase = MessageFactory.buildErrorMessage(ErrorMessageConstant.STAR_REWAD_GET_FAIL);
                packageMessage.addMessage(messageBase);
            }
            return JsonMapper.ToJson(packageMessage);

        }


        /// <summary>
        /// Pays one reward straight into the player. Coins and energy cans are added to the player
        /// fields, and updateMap is inserted or overwritten so it always holds the latest total
        /// when one package repeats a type. Items merge into player.items, and the affected entry
        /// is also added to the bag update.
        /// </summary>
        private void addItem(int itemType, int itemNumber, int itemId, Dictionary<PlayerSimpleInfo, int> updateMap, POPlayerData player, S2cBagpackUpdate s2cItemBack)
        {
            if (itemType == GeneralConstant.COIN)
            {
                player.coins = player.coins + itemNumber;
                // Overwriting instead of Add lets several coin rewards in one package each update
                // the same key.
                if (updateMap.ContainsKey(PlayerSimpleInfo.coins))
                {
                    updateMap[PlayerSimpleInfo.coins] = player.coins;
                }
                else
                {
                    updateMap.Add(PlayerSimpleInfo.coins, player.coins);
                }
            }
            else if (itemType == GeneralConstant.ENERGYCAN)
            {
                player.energyCan = player.energyCan + itemNumber;
                if (updateMap.ContainsKey(PlayerSimpleInfo.energyCan))
                {
                    updateMap[PlayerSimpleInfo.energyCan] = player.energyCan;
                }
                else
                {
                    updateMap.Add(PlayerSimpleInfo.energyCan, player.energyCan);
                }
            }
            else if (itemType == GeneralConstant.ITEM)
            {
                List<ItemBack> items = player.items;
                bool isExist = true;
                foreach (ItemBack item in items)
                {
                    if (item.itemId == itemId)
                    {
                        item.number += itemNumber;
                        isExist = false;
                        // The entry itself is sent, so the bag update carries the item's new total
                        // count.
                        s2cItemBack.itemBack.Add(item);
                        break;
                    }
                }

                if (isExist)
                {
                    ItemBack newItem = new ItemBack(itemId, itemNumber);
                    items.Add(newItem);
                    s2cItemBack.itemBack.Add(newItem);
                }
            }

        }




        [ServerHandler("game/getAllCards")]
        public string getAllCards(string param)
        {
            // Lets the player pay the scene's costGetAllCards in energy cans to receive cards 2 to
            // 5 of the last rolled set. It must follow a score handler that filled cardTemp, and
            // it clears cardTemp afterwards so the cards can be taken only once.
            POPlayerData player = PersistenceDataManager.Player;
            PackageMessage packageMessage = new PackageMessage();
            JsonData jsonData = JsonMapper.ToObject(param);
            int sceneID = (int)jsonData["id"];
            Debug.Log("Scene id " + sceneID);
            Dictionary<int, StaticBattleSceneData> sceneMap = CoreStaticDataManager.instance.m_dicStaticBattleSceneData;
            StaticBattleSceneData sceneInfo = sceneMap[sceneID];
            Debug.Log("scenInfo.cost " + sceneInfo.costGetAllCards);
            int addcost = sceneInfo.costGetAllCards;
            Debug.Log("player.engycan " + player.energyCan);
            // The cost check comes first, so a player without enough cans gets CAN_NOT_ENOUGH even
            // when there are no cards left to claim.
            if (player.energyCan < addcost)
            {
                MessageBase message = MessageFactory.buildErrorMessage(ErrorMessageConstant.CAN_NOT_ENOUGH);
                packageMessage.addMessage(message);
                return JsonMapper.ToJson(packageMessage);
            }
            // When cardTemp is null the handler returns null instead of a JSON package, and no
            // cans are taken.
            if (player.cardTemp == null)
            {
                return null;
            }
            Dictionary<PlayerSimpleInfo, int> updateMap = new Dictionary<PlayerSimpleInfo, int>();
            // Cans are deducted before the cards are credited, so energy-can cards among slots 2
            // to 5 are added on top of the reduced balance.
            player.energyCan -= addcost;
            updateMap.Add(PlayerSimpleInfo.energyCan, player.energyCan);


            RewardCard[] cards = player.cardTemp;
            S2cBagpackUpdate itemBacks = new S2cBagpackUpdate();
            // Slots 0 and 1 were already credited by the score handler; slots 2 to 5 hold the
            // remaining row entries, and type-0 cards are skipped.
            for (int i = 2; i <= 5; i++) 
            {
                RewardCard card = cards[i];
                if(card.rewardType!=0){
                    addItem(card.rewardType, card.rewardAmount, card.rewardId, updateMap,player,itemBacks);
                }
            }
            if (itemBacks.itemBack.Count > 0)
            {
                MessageBase messageBase = new MessageBase(MessageType.BAGPACK_UPDATE, itemBacks);
                packageMessage.addMessage(messageBase);
            }
            MessageBase success = new MessageBase(MessageType.GET_ALL_CARDS_SUCCESS, new ResultCode(0));
            packageMessage.addMessage(success);
            MessageBase mes = ParkourManager.getPlayerManager().buildPlayerSimpleInfoMessage(updateMap);
            packageMessage.addMessage(mes);
            // Clearing the set makes a repeat request hit the null return above.
            player.cardTemp = null;
            // The analytics call is wrapped so a failure in the Umeng SDK is only logged and does
            // not stop the reply.
            try
            {
                GA.Buy("关卡一键获取奖励", 1, addcost);
            }
            catch (Exception e) { Debug.Log(e.Message); }
            return JsonMapper.ToJson(packageMessage);
        }



        //{"rookie":"11"}
        [ServerHandler("game/getRookiePackage")]
        public string rookieCal(string param)
        {
            // Tracks rookie progress. A rookie value of -1 marks the tutorial as finished and
            // rejects further calls. Reporting ROOKIE_FINSH grants the ROOKIE_PACKAGE row once and
            // sets -1; any other id is stored as the current step.
            PackageMessage packageMessage = new PackageMessage();
            POPlayerData player = PersistenceDataManager.Player;
            JsonData jsonData = JsonMapper.ToObject(param);
            // The step arrives under the "rookie" key and is cast to int; a missing key makes the
            // lookup throw.
            int id = (int)jsonData["rookie"];
            if (player.rookie == -1)
            {
                MessageBase messageBase = MessageFactory.buildErrorMessage(ErrorMessageConstant.ROOKIE_FINISH);
                packageMessage.addMessage(messageBase);
                return JsonMapper.ToJson(packageMessage);
            }
            if (id == ROOKIE_FINSH)
            {


                // Set before the payout, so this package is granted at most once per player.
                player.rookie = -1;
                Dictionary<int, StaticStarRewardData> rewardMap = CoreStaticDataManager.instance.m_dicStaticStarRewardData;
                StaticStarRewardData reward = rewardMap[ROOKIE_PACKAGE];


                int reward1Type = reward.reward1Type;
                int reward1Id = reward.reward1Id;
                int reward1Number = reward.reward1Number;
                int reward2Type = reward.reward2Type;
                int reward2Id = reward.reward2Id;
                int reward2Number = reward.reward2Number;
                int reward3Type = reward.reward3Type;
                int reward3Id = reward.reward3Id;
                int reward3Number = reward.reward3Number;
                int reward4Type = reward.reward4Type;
                int reward4Id = reward.reward4Id;
                int reward4Number = reward.reward4Number;
                int reward5Type = reward.reward5Type;
                int reward5Id = reward.reward5Id;
                int reward5Number = reward.reward5Number;
                Dictionary<PlayerSimpleInfo, int> updatMap = new Dictionary<PlayerSimpleInfo, int>();
                S2cBagpackUpdate s2cItemBack = new S2cBagpackUpdate();
                if (reward1Type != 0)
                {
                    addRookiePackage(reward1Type, reward1Number, reward1Id, updatMap, player, s2cItemBack);
                }
                if (reward2Type != 0)
                {
                    addRookiePackage(reward2Type, reward2Number, reward2Id, updatMap, player, s2cItemBack);
                }
                if (reward3Type != 0)
                {
                    addRookiePackage(reward3Type, reward3Number, reward3Id, updatMap, player, s2cItemBack);
                }
                if (reward4Type != 0)
                {
                    addRookiePackage(reward4Type, reward4Number, reward4Id, updatMap, player, s2cItemBack);
                }
                if (reward5Type != 0)
                {
                    addRookiePackage(reward5Type, reward5Number, reward5Id, updatMap, player, s2cItemBack);
                }
                if (updatMap.Count != 0)
                {

                    MessageBase messageBase = ParkourManager.getPlayerManager().buildPlayerSimpleInfoMessage(updatMap);
                    packageMessage.addMessage(messageBase);
                }
                if (s2cItemBack.itemBack.Count != 0)
                {

                    MessageBase messageBase = new MessageBase(MessageType.BAGPACK_UPDATE, s2cItemBack);
                    packageMessage.addMessage(messageBase);
                }

                MessageBase message = new MessageBase(MessageType.ROOKIE_PACKAGE, new ResultCode(ROOKIE_PACKAGE));
                packageMessage.addMessage(message);
            }
            else
            {
                // Any other reported id is stored as-is, with no ordering check against the
                // previous step.
                player.rookie = id;
            }
            return JsonMapper.ToJson(packageMessage);
        }


        /// <summary>
        /// Same payout as the dictionary overload of addItem, plus power. Coins, energy cans and
        /// power go straight into the player and updateMap, and items merge into player.items and
        /// the bag update.
        /// </summary>
        private void addRookiePackage(int itemType, int itemNumber, int itemId, Dictionary<PlayerSimpleInfo, int> updateMap, POPlayerData player, S2cBagpackUpdate s2cItemBack)
        {
            if (itemType == GeneralConstant.COIN)
            {
                player.coins = player.coins + itemNumber;
                // Dictionary.Add throws on a repeated key, so the rookie package can hold at most
                // one reward each of coin, energy can and power.
                updateMap.Add(PlayerSimpleInfo.coins, player.coins);
            }
            else if (itemType == GeneralConstant.ENERGYCAN)
            {
                player.energyCan = player.energyCan + itemNumber;
                updateMap.Add(PlayerSimpleInfo.energyCan, player.energyCan);
            }
            else if (itemType == GeneralConstant.POWER)
            {
                // Power is added directly without recovery recalculation, so it can rise above
                // maxPower.
                player.power = player.power + itemNumber;
                updateMap.Add(PlayerSimpleInfo.power, player.power);
            }
            else if (itemType == GeneralConstant.ITEM)
            {
                List<ItemBack> items = player.items;
                bool isExist = true;
                foreach (ItemBack item in items)
                {
                    if (item.itemId == itemId)
                    {
                        item.number += itemNumber;
                        isExist = false;
                        s2cItemBack.itemBack.Add(item);
                        break;
                    }
                }

                if (isExist)
                {
                    ItemBack newItem = new ItemBack(itemId, itemNumber);
                    items.Add(newItem);
                    s2cItemBack.itemBack.Add(newItem);
                }
            }

        }


    }
}
