/*
 * Simulates the server side of a daily sign-in feature. The sign-in handlers read the stored
 * player and compare its last sign-in date with today. They pick a reward row from the static
 * sign-in table by round and sign-in count, grant it, and answer with a JSON package of messages.
 * A first round of seven daily sign-ins is served from round 0. After that, selectRound moves the
 * player into the round whose date range covers today and resets the counters. Days are numbered
 * Monday 1 to Sunday 7; signInAdd sells make-up sign-ins for energy cans, and returnSignInfo
 * reports the state.
 */
using System.Collections.Generic;
using System;
using LitJson;
using UnityEngine;

namespace ServerSimulation
{
    /// <summary>
    /// Holds no fields; every call reads and writes state through PersistenceDataManager.Player and
    /// CoreStaticDataManager.instance, and each public handler is bound to a route string by
    /// ServerHandlerAttribute.
    /// </summary>
    public class SignInAction : ServerHandlerController
    {
        public SignInAction()
		{
		}
       /// <summary>
       /// Daily sign-in. An unfinished first round not yet signed today goes to firstRoundSignin.
       /// Otherwise any same-day sign-in, or a week count already reaching today's day number, is
       /// refused before the round is chosen and the reward granted.
       /// </summary>
       [ServerHandlerAttribute("signin/signIn")]
        public string signIn(string param)
        {
            ushort type = 0;
           
            object dataSend =null;
            Dictionary<int, List<StaticSignInData>> signList = CoreStaticDataManager.instance.m_dicStaticSignInData;
            POPlayerData player = PersistenceDataManager.Player;
            PersistenceData.SignIn signin = player.SignIn;
            // LastSign is stored as text, so it must parse as a date here or the call throws
            // before any check runs.
            DateTime signTime = DateTime.Parse(signin.LastSign);
            DateTime nowTime = DateTime.Now;
            PackageMessage package = new PackageMessage();
            //判断今天是否签到
            if (player.persistenceData[PersistenceDataKeyConstant.FIRST_ROUND_SIGN] < 7)
            {
                // Only a new calendar day diverts to the first round; a second call on the same
                // day falls through and is refused by the same-date check further down.
                if (signTime.Date != nowTime.Date)
                {
                	return firstRoundSignin();
                }
            }
            // Seven means every first-round day has been used, and a call on the same day as the
            // seventh sign-in is refused here.
            if(player.persistenceData[PersistenceDataKeyConstant.FIRST_ROUND_SIGN] == 7)
            {
            	if (signTime.Date == nowTime.Date)
            	{
            		MessageBase alreadySignedMessage = MessageFactory.buildErrorMessage(ErrorMessageConstant.ALREADY_SIGN_IN);
	                package.addMessage(alreadySignedMessage);
	                return JsonMapper.ToJson(package);
            	}
            }
            //检测签到日期
            DateTime nowTimes = DateTime.Now;
            DateTime signTimes = Convert.ToDateTime(signin.LastSign);
            bool checkResult = checkDate(nowTimes, signTimes);
            // DayOfWeek makes Sunday 0, so it is remapped to 7, giving Monday 1 through Sunday 7.
            int dayOfWeek = (int)nowTimes.Date.DayOfWeek;
            if (dayOfWeek == 0)
            {
                dayOfWeek = 7;
            }
            int maxNumber = dayOfWeek;
            // The day number is the cap on sign-ins: on a Wednesday (3) a TotalSign of 3 is
            // refused even if the last sign-in was on an earlier day.
            if (checkResult||player.SignIn.TotalSign >= dayOfWeek)
            {
                MessageBase message = MessageFactory.buildErrorMessage(ErrorMessageConstant.ALREADY_SIGN_IN);
                package.addMessage(message);
                return JsonMapper.ToJson(package);
            }
            // selectRound can rewrite player.signIn.Round and reset TotalSign and VIPSigned to 0,
            // so it must run before the lookup below, which reads those fields rather than the
            // returned value.
            int round = selectRound();
            int totalNumber = signin.TotalSign;
            Debug.Log("    "+player.signIn.Round+"   "+player.signIn.TotalSign);
            // TotalSign is the zero-based index of the next unclaimed day: with TotalSign 2 the
            // third entry of the round's list is granted, and an index equal to the list count
            // throws.
            StaticSignInData data = signList[player.signIn.Round][player.signIn.TotalSign];
            int getType = data.type;
            int itemId = data.itemId;
            int number = data.count;
            Dictionary<PlayerSimpleInfo, int> dictionary = new Dictionary<PlayerSimpleInfo, int>();
            Dictionary<int, int> changeItems = new Dictionary<int, int>();
            int signMaxNum = signList[player.signIn.Round].Count;
            //检测领奖是否翻倍
            if (player.vipLevel >= data.vipLevel)
            {
                // Example: a row with count 100 and vipMultipe 2 gives 200 to a player whose
                // vipLevel is at least the row's vipLevel.
                number *= data.vipMultipe;
            }
            // Stamping happens before the reward branches, so LastSign and TotalSign move forward
            // whichever branch runs, including the full-power one.
            updatePlayerSignIn(signin, nowTimes);
            //返回签到
            if (getType==GeneralConstant.COIN)
            {
                // Each reward branch sends the new absolute total for the changed field, not the
                // amount added.
                player.coins = player.coins + number;
                PlayerSimpleInfo key = PlayerSimpleInfo.coins;
                int value = player.coins;
                dictionary.Add(key, value);
                MessageBase simpleMessage = ParkourManager.getPlayerManager().buildPlayerSimpleInfoMessage(dictionary);
                package.addMessage(simpleMessage);

            }else if (getType==GeneralConstant.ENERGYCAN)
            {
                player.energyCan = player.energyCan + number;
                PlayerSimpleInfo key = PlayerSimpleInfo.energyCan;
                int value = player.energyCan;
                dictionary.Add(key, value);
                MessageBase simpleMessage = ParkourManager.getPlayerManager().buildPlayerSimpleInfoMessage(dictionary);
                package.addMessage(simpleMessage);
            }
            else if (getType==GeneralConstant.POWER)
            {
                // Only the current value is checked, so the sum can pass maxPower: 95 of 100 plus
                // a reward of 20 gives 115.
                if (player.power < player.maxPower)
                {
                    player.power = player.power + number;
                    PlayerSimpleInfo key = PlayerSimpleInfo.power;
                    int value = player.power;
                    dictionary.Add(key, value);
                    int timeToNextPower = -1;
                    // The out value is the time until the next power point, and it is passed into
                    // the message together with the new power.
                    ParkourManager.getPlayerManager().calculateRecoveryPower(player.power, player.maxPower, DateTime.Parse(player.recoveryTime), out timeToNextPower);
                    MessageBase simpleMessage = ParkourManager.getPlayerManager().buildPlayerSimpleInfoMessage(dictionary, timeToNextPower);
                    package.addMessage(simpleMessage);
                }
                else
                {
                    // This path does not return, so the success and sign-info messages still
                    // follow this error in the same package.
                    type = MessageType.ERROR;
                    ResultCode result = new ResultCode(ErrorMessageConstant.POWER_FULL);
                    dataSend = result;
                    MessageBase message = new MessageBase(type, dataSend);
                    package.addMessage(message);
                }
               
            }else if (getType==GeneralConstant.ITEM)
            {
                // Whatever updateItem returns is sent keyed by itemId in the bag update message.
                int total = ParkourManager.getPlayerManager().updateItem(player.items, itemId, number);
                changeItems.Add(itemId, total);
                MessageBase itemMessages = ParkourManager.getPlayerManager().buildBagpackUpdateMessage(changeItems);
                package.addMessage(itemMessages);
            }
            type = MessageType.SIGNIN_SUCCESS;
            ResultCode result1 = new ResultCode(SignInConstant.SIGN_IN_SUCCESS);
            dataSend = result1;
            MessageBase message1 = new MessageBase(type, dataSend);
            package.addMessage(message1);
            // The weekday number is passed as the maximum sign-in count shown to the client.
            MessageBase infoMessage = returnSignInfoPrivate(signin,dayOfWeek);
            package.addMessage(infoMessage);
            return JsonMapper.ToJson(package);
        }

        //首轮签到
        private string firstRoundSignin()
        {
            ushort type = 0;
            object dataSend = null;
            MessageBase message;
            Dictionary<int, List<StaticSignInData>> signList = CoreStaticDataManager.instance.m_dicStaticSignInData;
            POPlayerData player = PersistenceDataManager.Player;
            PersistenceData.SignIn signin = player.SignIn;
            // First-round rewards always come from round 0's list, whatever player.signIn.Round
            // holds.
            List<StaticSignInData> firstRound = signList[0];
            int totalSign = signin.TotalSign;
            // TotalSign counts the first-round days already claimed, so the seven calls walk
            // entries 0 through 6 of round 0.
            StaticSignInData data = firstRound[totalSign];
            int number = data.count;
            int getType = data.type;
            int itemId = data.itemId;
            //检测领奖是否翻倍
            if (player.vipLevel >= data.vipLevel)
            {
                // The same VIP doubling rule as in signIn applies to first-round rewards.
                number *= data.vipMultipe;
            }
            Dictionary<PlayerSimpleInfo, int> dictionary = new Dictionary<PlayerSimpleInfo, int>();
            Dictionary<int, int> changeItems = new Dictionary<int, int>();
            PackageMessage package = new PackageMessage();
            DateTime nowTime = DateTime.Now;
            // This stamps LastSign and advances TotalSign before the reward is given. The early
            // return for full power therefore keeps that advance and bumps FIRST_ROUND_SIGN
            // with it.
            updatePlayerSignIn(signin, nowTime);
            if (getType == GeneralConstant.COIN)
            {
                player.coins = player.coins + number;
                PlayerSimpleInfo key = PlayerSimpleInfo.coins;
                int value = player.coins;
                dictionary.Add(key, value);
                MessageBase simpleMessage = ParkourManager.getPlayerManager().buildPlayerSimpleInfoMessage(dictionary);
                package.addMessage(simpleMessage);
            }
            else if (getType == GeneralConstant.ENERGYCAN)
            {
                player.energyCan = player.energyCan + number;
                PlayerSimpleInfo key = PlayerSimpleInfo.energyCan;
                int value = player.energyCan;
                dictionary.Add(key, value);
                MessageBase simpleMessage = ParkourManager.getPlayerManager().buildPlayerSimpleInfoMessage(dictionary);
                package.addMessage(simpleMessage);
            }
            else if (getType == GeneralConstant.POWER)
            {
                if (player.power < player.maxPower)
                {
                    player.power = player.power + number;
                    PlayerSimpleInfo key = PlayerSimpleInfo.power;
                    int value = player.power;
                    dictionary.Add(key, value);
                    int timeToNextPower = -1;
                    ParkourManager.getPlayerManager().calculateRecoveryPower(player.power, player.maxPower, DateTime.Parse(player.recoveryTime), out timeToNextPower);
                    MessageBase simpleMessage = ParkourManager.getPlayerManager().buildPlayerSimpleInfoMessage(dictionary, timeToNextPower);
                    package.addMessage(simpleMessage);
                }
                else
                {
                    type = MessageType.ERROR;
                    ResultCode result = new ResultCode(ErrorMessageConstant.POWER_FULL);
                    dataSend = result;
                    message = new MessageBase(type, dataSend);
                    package.addMessage(message);
                    player.persistenceData[PersistenceDataKeyConstant.FIRST_ROUND_SIGN]++;
                    return JsonMapper.ToJson(package);
                }
            }
            else if (getType == GeneralConstant.ITEM)
            {
                int total = ParkourManager.getPlayerManager().updateItem(player.items, itemId, number);
                changeItems.Add(itemId, total);
                MessageBase itemMessages = ParkourManager.getPlayerManager().buildBagpackUpdateMessage(changeItems);
                package.addMessage(itemMessages);
            }
            else if (getType == GeneralConstant.HERO)
            {
                // A hero reward is added only when no owned role is in the same group per
                // checkOwned; if one is, nothing is added but the day still counts as signed.
                List<PersistenceData.RoleBack> roles = player.roles;
                bool owned = false;
                foreach (PersistenceData.RoleBack role in roles)
                {
                    owned = checkOwned(role.roleId, itemId);
                    if (owned)
                    {
                        break;
                    }
                }
                if (!owned)
                {
                    // The new entry's id is one past the current count: with three roles it gets
                    // id 4.
                    int newId = player.roles.Count + 1;
                    player.roles.Add(new PersistenceData.RoleBack() { id = newId, roleId = itemId, level = 1, star = 1 });
                    // Hero acquisition is also reported to the task manager so hero-related task
                    // progress updates.
                    ParkourManager.getTaskManager().updateTaskGetHero(player.id, itemId);
                    MessageBase roleMessage = ParkourManager.getPlayerManager().buildRoleUpdateMessage(newId, itemId, false);
                    package.addMessage(roleMessage);
                }
            }
            type = MessageType.SIGNIN_SUCCESS;
            ResultCode result1 = new ResultCode(SignInConstant.SIGN_IN_SUCCESS);
            dataSend = result1;
            message = new MessageBase(type, dataSend);
            package.addMessage(message);
            // Each successful first-round sign-in raises FIRST_ROUND_SIGN by one; once it reaches
            // 7, signIn stops routing here.
            player.persistenceData[PersistenceDataKeyConstant.FIRST_ROUND_SIGN]++;
            // Seven is passed as the maximum because the first round is not capped by the weekday
            // number.
            MessageBase infoMessage = returnSignInfoPrivate(signin, 7);
            package.addMessage(infoMessage);
            return JsonMapper.ToJson(package);
        }
       
        //检测是否有同组武将
        private bool checkOwned(int roleid,int roleid2)
        {
            bool result = false;
            // Roles are grouped by integer division by 100: 1203 and 1207 both give 12 and count
            // as owned, while 1203 and 1303 do not.
            if (roleid/100==roleid2/100)
            {
                result = true;
            }
                return result;
        }
         //返回该轮静态数据
        private List<StaticSignInData> returnRound(int round)
        {
            List<StaticSignInData> list = new List<StaticSignInData>();
            Dictionary<int, List<StaticSignInData>> roundList = CoreStaticDataManager.instance.m_dicStaticSignInData;
            // The dictionary indexer throws KeyNotFoundException when the round is not a key.
            list = roundList[round];
            return list;
        }
        //选择轮次
        private int selectRound()
        {
            int round = 0;
            POPlayerData player = PersistenceDataManager.Player;
            DateTime signTime = DateTime.Parse(player.signIn.LastSign);
            DateTime nowTime = DateTime.Now;
            // Both first-round cases return 0 without touching the stored round or counters.
            if (player.persistenceData[PersistenceDataKeyConstant.FIRST_ROUND_SIGN] < 7)
            {
                round = 0;
            }
            else if(player.persistenceData[PersistenceDataKeyConstant.FIRST_ROUND_SIGN] == 7 && signTime.Date == nowTime.Date)
            {
                round = 0;
            }else
            {
            // Past the first round the counter is set to 8, which is neither below nor equal to 7,
            // so later calls never re-enter the first-round branches.
            player.persistenceData[PersistenceDataKeyConstant.FIRST_ROUND_SIGN] = 8;
            Dictionary<int, List<StaticSignInData>> roundList = CoreStaticDataManager.instance.m_dicStaticSignInData;
            DateTime nowDateTime = DateTime.Now.Date;
            foreach (KeyValuePair<int, List<StaticSignInData>> item in roundList)
            {
                // Each round's date range is taken from the first entry of its list, so every list
                // must be non-empty and its dates parseable.
                DateTime start = DateTime.Parse(item.Value[0].startDate).Date;
                DateTime end = DateTime.Parse(item.Value[0].endDate).Date;
                int startResult = DateTime.Compare(start, nowDateTime);
                int endResult = DateTime.Compare(nowDateTime, end);
                // Compare results at or below zero mean start <= today <= end, so both end days
                // are included.
                if (startResult<=0&&endResult<=0)
                {
                    round = item.Value[0].round;
                    // Counters are reset and the scan stops only when the matched round differs
                    // from the stored one; a match on the current round keeps the counters and the
                    // loop goes on.
                    if ((player.signIn.Round != round))
                    {
                        player.signIn.Round = round;
                        player.signIn.TotalSign = 0;
                        player.signIn.VIPSigned = 0;
                        break;
                    }
                }
            }
            // Round is still 0 here when no range covered today, or when the matching entry's
            // round field is 0.
            if (round == 0)
            {
                if (checkRoundChangeOvertime())
                {
                    // If a new week has begun since the last sign-in, the stored round becomes
                    // Count - 1 with counters reset, while the returned value is Count.
                    round = roundList.Count;
                    player.signIn.Round = round - 1;
                    player.signIn.TotalSign = 0;
                    player.signIn.VIPSigned = 0;
                }
                else
                {
                    // If the last sign-in was in the current week, 22 is returned and the stored
                    // round and counters are left as they are.
                    round = 22;
                }
            }
          }
            return round;
        }
        //检测跨轮次补签
        private bool checkRoundChangeOvertime()
        {
            bool result = true;
            POPlayerData player = PersistenceDataManager.Player;
            DateTime end = DateTime.Parse(player.signIn.LastSign);
            // Same Monday 1 to Sunday 7 numbering as the handlers use.
            int endDay = (int)end.DayOfWeek;
            if (endDay == 0)
            {
                endDay = 7;
            }
            TimeSpan time = DateTime.Now.Date.Subtract(end.Date);
            // TimeSpan.Days counts calendar days between the two dates, ignoring the time of
            // day.
            if (time.Days <= 7 - endDay)
            {
                // Example: a last sign-in on Thursday gives endDay 4 and a limit of 3 days, so
                // through Sunday this stays false and from the next Monday it is true.
                result = false;
            }
            return result;
        }
        
        /// <summary>
        /// Make-up sign-in for energy cans. It is allowed only after today's normal sign-in, while
        /// the week's count is below the cap and VIP make-ups remain.
        /// </summary>
        [ServerHandlerAttribute("signin/signInAdd")]
        public string signInAdd(string param)
        {
            ushort type = 0;
            object dataSend = null;
            POPlayerData player = PersistenceDataManager.Player;
            PersistenceData.SignIn signin = player.SignIn;
            Dictionary<int, List<StaticSignInData>> signList = CoreStaticDataManager.instance.m_dicStaticSignInData;
            DateTime nowTime = DateTime.Now;
            DateTime signTime = Convert.ToDateTime(signin.LastSign);
            PackageMessage package = new PackageMessage();
            Dictionary<int, int> changeItems = new Dictionary<int, int>();
            //检测当前日期与签到日期
            bool checkResult = checkDate(nowTime, signTime);
            // Only a player who already signed in today may buy a make-up; otherwise the
            // NO_SIGN_YET error is returned.
            if (checkResult)
            {
                //获取补签次数等数据
                int signTimes = signin.TotalSign;
                int vipLevel = player.vipLevel;
                int vipSign = signin.VIPSigned;
                Dictionary<int, StaticVipData> vipList = CoreStaticDataManager.instance.m_dicStaticVIPData;
                // The VIP table is indexed by the player's vipLevel, and getAddNumber gives how
                // many make-ups that level allows.
                StaticVipData vipData = vipList[vipLevel];
                int vipNumber = vipData.getAddNumber();
                //检测补签是否已满
                int round = signList[player.signIn.Round].Count;
                int dayOfWeek = (int)nowTime.Date.DayOfWeek;
                if (dayOfWeek == 0)
                {
                    dayOfWeek = 7;
                }
                // Example: on a Thursday (4) with a seven-entry round the cap is 4, so TotalSign 2
                // may buy a make-up and TotalSign 4 is refused.
                int maxNumber = Mathf.Min(round, dayOfWeek);
                if (maxNumber <= signTimes)
                {
                    type = MessageType.ERROR;
                    S2cErrorMessage result = new S2cErrorMessage(ErrorMessageConstant.SIGN_IN_FULL);
                    dataSend = result;
                    MessageBase message = new MessageBase(type, dataSend);
                    package.addMessage(message);
                    return JsonMapper.ToJson(package);
                }
                // The limit is an equality test against VIPSigned, which counts make-ups already
                // bought in this round.
                if (vipNumber == vipSign)
                {
                    type = MessageType.ERROR;
                    S2cErrorMessage result = new S2cErrorMessage(ErrorMessageConstant.SIGN_ADD_IS_FULL);
                    dataSend = result;
                    MessageBase message = new MessageBase(type, dataSend);
                    package.addMessage(message);
                    return JsonMapper.ToJson(package);
                }
                //选择轮次
                int selectround = selectRound();
                int totalNumber = signin.TotalSign;
                StaticSignInData data = signList[player.signIn.Round][player.signIn.TotalSign];
                int itemId = data.itemId;
                int getType = data.type;
                // Each make-up costs a fixed 50 energy cans, which are taken before the reward is
                // added.
                int cost = 50;
                if (player.energyCan < cost)
                {
                    type = MessageType.ERROR;
                    S2cErrorMessage result = new S2cErrorMessage(ErrorMessageConstant.CAN_NOT_ENOUGH);
                    dataSend = result;
                    MessageBase message = new MessageBase(type, dataSend);
                    package.addMessage(message);
                    return JsonMapper.ToJson(package);
                }
                else
                {
                    Dictionary<PlayerSimpleInfo, int> dictionary = new Dictionary<PlayerSimpleInfo, int>();
                    int number = data.count;
                    //获取翻倍奖励
                    if (player.vipLevel >= data.vipLevel)
                    {
                        number *= data.vipMultipe;
                    }
                    //消耗能量罐
                    player.energyCan = player.energyCan - cost;
                    // Any exception from the analytics call is only logged, so it never blocks the
                    // make-up.
                    try
                    {
                        Umeng.GA.Buy("补签", 1, 50d);
                    }
                    catch (Exception Message)
                    {
                        Debug.Log(Message.Message);
                    }
                   
                    if (getType == GeneralConstant.ENERGYCAN)
                    {
                        // Make-ups advance TotalSign and VIPSigned but leave LastSign alone, so
                        // today's date stamp is unchanged.
                        signin.TotalSign = signin.TotalSign + 1;
                        signin.VIPSigned = signin.VIPSigned + 1;
                        // Cost and reward both apply to energy cans here, so the single value sent
                        // is the net result: 120 cans minus 50 plus a reward of 30 gives 100.
                        player.energyCan = player.energyCan + number;
                        PlayerSimpleInfo key = PlayerSimpleInfo.energyCan;
                        int value = player.energyCan;
                        dictionary.Add(key, value);
                        MessageBase simpleMessage = ParkourManager.getPlayerManager().buildPlayerSimpleInfoMessage(dictionary);
                        package.addMessage(simpleMessage);

                    }
                    else if (getType == GeneralConstant.COIN)
                    {
                        signin.TotalSign = signin.TotalSign + 1;
                        signin.VIPSigned = signin.VIPSigned + 1;
                        player.coins = player.coins + number;
                        PlayerSimpleInfo key = PlayerSimpleInfo.coins;
                        int value = player.coins;
                        dictionary.Add(key, value);
                        //扣除的能量罐相应变动
                        key = PlayerSimpleInfo.energyCan;
                        value = player.energyCan;
                        dictionary.Add(key, value);
                        MessageBase simpleMessage = ParkourManager.getPlayerManager().buildPlayerSimpleInfoMessage(dictionary);
                        package.addMessage(simpleMessage);
                    }else if (getType == GeneralConstant.POWER)
                    {
                        if (player.power < player.maxPower)
                        {
                            signin.TotalSign = signin.TotalSign + 1;
                            signin.VIPSigned = signin.VIPSigned + 1;
                            player.power = player.power + number;
                            PlayerSimpleInfo key = PlayerSimpleInfo.power;
                            int value = player.power;
                            dictionary.Add(key, value);
                            key = PlayerSimpleInfo.energyCan;
                            value = player.energyCan;
                            dictionary.Add(key, value);
                            int timeToNextPower = -1;
                            ParkourManager.getPlayerManager().calculateRecoveryPower(player.power, player.maxPower, DateTime.Parse(player.recoveryTime), out timeToNextPower);
                            MessageBase simpleMessage = ParkourManager.getPlayerManager().buildPlayerSimpleInfoMessage(dictionary, timeToNextPower);
                            package.addMessage(simpleMessage);
                        }
                        else
                        {
                            // The 50 cans are handed back when power is full, and no counter has
                            // moved, so this case leaves the player's state as it was.
                            player.energyCan = player.energyCan + cost;
                            type = MessageType.ERROR;
                            S2cErrorMessage result = new S2cErrorMessage(ErrorMessageConstant.POWER_FULL);
                            dataSend = result;
                            MessageBase message = new MessageBase(type, dataSend);
                            package.addMessage(message);
                            return JsonMapper.ToJson(package);
                        }
                    }
                    else if (getType == GeneralConstant.ITEM)
                    {
                        signin.TotalSign = signin.TotalSign + 1;
                        signin.VIPSigned = signin.VIPSigned + 1;
                        PlayerSimpleInfo key = PlayerSimpleInfo.energyCan;
                        int value = player.energyCan;
                        dictionary.Add(key, value);
                        MessageBase simpleMessage = ParkourManager.getPlayerManager().buildPlayerSimpleInfoMessage(dictionary);
                        package.addMessage(simpleMessage);
                        // Energy cans are reported first; the item total then goes in a separate
                        // bag update message.
                        int total = ParkourManager.getPlayerManager().updateItem(player.items, itemId, number);
                        changeItems.Add(itemId, total);
                        MessageBase itemMessages = ParkourManager.getPlayerManager().buildBagpackUpdateMessage(changeItems);
                        package.addMessage(itemMessages);
                    }
                    type = MessageType.SIGNIN_SUCCESS;
                    ResultCode result1 = new ResultCode(SignInConstant.SIGN_IN_SUCCESS);
                    dataSend = result1;
                    MessageBase message1 = new MessageBase(type, dataSend);
                    package.addMessage(message1);
                    // The capped maximum (round size or weekday number, whichever is smaller) is
                    // sent as the maximum count.
                    MessageBase infoMessage = returnSignInfoPrivate(signin,maxNumber);
                    package.addMessage(infoMessage);
                    return JsonMapper.ToJson(package);
                }
            }
            else
            {
                type = MessageType.ERROR;
                S2cErrorMessage result = new S2cErrorMessage(ErrorMessageConstant.NO_SIGN_YET);
                dataSend = result;
                MessageBase message = new MessageBase(type, dataSend);
                package.addMessage(message);
            }
            return JsonMapper.ToJson(package);
        }
        /// <summary>
        /// Reports the sign-in state: today's signed flag, count, weekday cap, make-ups used and
        /// allowed, and round.
        /// </summary>
        [ServerHandlerAttribute("signin/returnSignInfo")]
        public string returnSignInfo(string param)
        {
            POPlayerData player = PersistenceDataManager.Player;
            PersistenceData.SignIn signin = player.SignIn;
            //签到总数
            int totalNum = signin.TotalSign;
            int signed;
            //是否已签到，0为今天没签到，1为已签到
            DateTime signTime = Convert.ToDateTime(signin.LastSign);
            DateTime nowTime = DateTime.Now;
            // Signed is 1 when LastSign falls on today's calendar date, else 0.
            if (signTime.Date == nowTime.Date)
            {
                signed = 1;
            }
            else
            {
                signed = 0;
            }
            //补签次数
            int vipSign = signin.VIPSigned;
            //签到最大次数
            int maxNumber = 0;
            int dayOfWeek = (int)nowTime.Date.DayOfWeek;
            if (dayOfWeek == 0)
            {
                dayOfWeek = 7;
            }
            maxNumber = dayOfWeek;
            // Calling selectRound here can switch the stored round and reset its counters, so even
            // this query can change saved player state.
            int round = selectRound();
            // TotalSign and VIPSigned are read after selectRound, so any reset it made is what the
            // client sees.
            MessageBase message = ParkourManager.getPlayerManager().buildSignInResultMessage(player.SignIn.TotalSign, signed, maxNumber, player.SignIn.VIPSigned,CoreStaticDataManager.instance.m_dicStaticVIPData[player.vipLevel].getAddNumber(),round);
            PackageMessage package = new PackageMessage();
            package.addMessage(message);
            return JsonMapper.ToJson(package);
        }
        /// <summary>
        /// Builds the same info message as returnSignInfo for a handler that has just changed
        /// state, taking the maximum from the caller and the round from the stored field, without
        /// calling selectRound.
        /// </summary>
        private MessageBase returnSignInfoPrivate(PersistenceData.SignIn signin,int maxSign)
        {
            //签到总数
            int totalNum = signin.TotalSign;
            int signed;
            //是否已签到，0为今天没签到，1为已签到
            DateTime signTime = Convert.ToDateTime(signin.LastSign);
            DateTime nowTime = DateTime.Now;
            if (signTime.Date == nowTime.Date)
            {
                signed = 1;
            }
            else
            {
                signed = 0;
            }
            //补签次数
            int vipSign = signin.VIPSigned;
            //签到最大次数
            int maxNumber = maxSign;
            POPlayerData player = PersistenceDataManager.Player;
            int round = player.signIn.Round;
            // The allowed make-up count comes from the VIP table for the current vipLevel, as in
            // returnSignInfo.
            MessageBase message = ParkourManager.getPlayerManager().buildSignInResultMessage(totalNum, signed, maxNumber, vipSign,CoreStaticDataManager.instance.m_dicStaticVIPData[player.vipLevel].getAddNumber(), round);
            return message;
        }
        /// <summary>
        /// True when both values fall on the same calendar date; times of day are ignored.
        /// </summary>
        private bool checkDate(DateTime timeNow,DateTime time)
        {
            bool result = false;
            if (timeNow.Date == time.Date)
            {
                result = true;
            }
            return result;
        }
        private void updatePlayerSignIn(PersistenceData.SignIn signin, DateTime timeNow)
        {
            // The stamp uses the current culture's ToString format and is read back with
            // DateTime.Parse and Convert.ToDateTime, so those reads depend on that same format.
            signin.LastSign = timeNow.ToString();
            int signTotal = signin.TotalSign + 1;
            signin.TotalSign = signTotal;
            
        }
       
    }
    /// <summary>
    /// Has no members; all sign-in handling lives in SignInAction.
    /// </summary>
    public class SignInManager
    {

    }
}
