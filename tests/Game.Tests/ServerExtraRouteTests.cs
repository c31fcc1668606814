// The mall, VIP, task, ranking, nickname, month card, activity and paid routes in the running MainScene: each
// request is the client's own C2S_* object, answered by ServerHandlerManager.Instance.Invoke and read back by the
// client's own handlers (MessageHandlerManager), or reached through the login and the billing stand-in as the game
// reaches it.
using System;
using System.Collections.Generic;
using LitJson;
using ServerSimulation;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit makes a new instance for each test, so the constructor runs before every test; assertions
/// that compare coins, cans or money to a single reward value rely on the fresh player it sets up.
/// </summary>
public class ServerExtraRouteTests
{
    public ServerExtraRouteTests()
    {
        Harness.Start();
        // a new player (the parameterless constructor resets the currency guards as a load does), not yet logged in
        new POPlayerData();
        // Btn_Login, which the Login helper taps, is on the scene at index 1; the 2.5 seconds of
        // game time let the scene come up before a test acts.
        EngineHost.LoadScene(1);
        Harness.Do("wait 2.5");
    }

    static POPlayerData Player { get { return PersistenceDataManager.Player; } }

    /// <summary>
    /// Logging in through the game's own button makes the login's requests and handlers fill
    /// CoreDataManager as in play, which the first test checks.
    /// </summary>
    static void Login()
    {
        Harness.Do("click Btn_Login");
    }

    /// <summary>The reply to the request as the client serialises it.</summary>
    static List<CustomMessageBase> Reply(C2SMessageBase request)
    {
        // GetUrl picks the server handler and the body is the request's own JSON; the reply is
        // only parsed into the client's PackageMessage, so no client state changes.
        string reply = ServerHandlerManager.Instance.Invoke(request.GetUrl(), JsonMapper.ToJson(request));
        return new global::PackageMessage(JsonMapper.ToObject(reply)).messages;
    }

    /// <summary>The reply, dispatched to the client's handlers.</summary>
    static List<CustomMessageBase> Send(C2SMessageBase request)
    {
        // Each message goes to MessageHandlerManager in reply order, so CoreDataManager, Player
        // and the shown UI change as after a real round trip.
        List<CustomMessageBase> messages = Reply(request);
        foreach (CustomMessageBase message in messages)
        {
            MessageHandlerManager.Instance.InvokeMethod(message);
        }
        return messages;
    }

    static T Read<T>(List<CustomMessageBase> reply, ushort type)
    {
        // List.Find returns null when no message has that type, so a missing reply type fails the
        // test with a NullReferenceException.
        return reply.Find(m => m.msgType == type).DeSerialize<T>();
    }

    static int Error(List<CustomMessageBase> reply)
    {
        return Read<S2C_ErrorInfo>(reply, CustomMessageType.ERROR_MSG).errorCode;
    }

    /// <summary>A purchase answered as paid by the billing stand-in, as only a test may.</summary>
    static void ReportPaid(int productId)
    {
        _ = IAPController.instance; // the object the activity answers
        AndroidJavaObject.ReportPayResult(productId + "&&&1&ok");
        // One engine step lets the reported result reach its handlers before the caller asserts on
        // the grant.
        EngineHost.Step();
    }

    [Fact]
    public void LoginFetchesTheStoreVipTasksRankingAndActivities()
    {
        // Both values are seeded before login so the asserts see them come back: 77 as the rank
        // score and 5 as the can-spend activity figure.
        Player.LastHighScore = 77;
        Player.dailyData[DailyDataKeyConstant.EC_SPEND_REWARD] = 5;
        Login();
        // One mall entry per static mall row, and a new player has every firstCharge flag at 0.
        Assert.Equal(CoreStaticDataManager.instance.m_dicStaticMallData.Count, CoreDataManager.MallInfo.Count);
        Assert.NotEmpty(CoreDataManager.BuffMallInfo);
        Assert.NotEmpty(CoreDataManager.CoinMallInfo);
        Assert.All(CoreDataManager.FirstRechargeInfo.firstCharge, f => Assert.Equal(0, f.fistCharge));
        Assert.Equal(CoreStaticDataManager.instance.m_dicStaticVIPData.Count, CoreDataManager.VIPInfo.Count);
        Assert.Equal(0, CoreDataManager.TaskInfo[1].progress);
        Assert.Equal("小玩家", CoreDataManager.RankInfo.rankList[0].nickName);
        Assert.Equal(77, CoreDataManager.PlayerRankInfo.score);
        Assert.Equal(5, CoreDataManager.ECActivityInfo);
    }

    [Fact]
    public void NickNameLetsAFailedLoginGoOn()
    {
        // With no nickname the login stops at the create form; Btn_Creat must store the typed name
        // in both PlayerInfoData and the saved player.
        Player.nickName = null;
        Login();
        Assert.Contains("Btn_Creat", Harness.Do("show"));
        Harness.Do("type Label_NickName 跑者");
        Harness.Do("click Btn_Creat");
        Assert.Equal("跑者", CoreDataManager.PlayerInfoData.nickName);
        Assert.Equal("跑者", Player.nickName);
    }

    [Fact]
    public void VipGiftIsGivenOnceForAReachedLevel()
    {
        Login();
        StaticVipData vip = CoreStaticDataManager.instance.m_dicStaticVIPData[1];
        // Level 1 reached and level 2 not, so the requests below hit the grant, REWARD_ALREADY_GET
        // and REWARD_NOT_REACHED in turn.
        Player.vipLevel = 1;
        Send(new C2S_VipGet(1));
        Assert.Equal(2, CoreDataManager.VipPackageInfo);
        // The player starts at zero, so each balance equals the level's listed amount; coins
        // unchanged at the end show the refusals granted nothing.
        Assert.Equal(vip.gold, Player.coins);
        Assert.Equal(vip.energyBottle, Player.energyCan);
        Assert.Equal(vip.materialNum1, Player.items.Find(i => i.itemId == vip.materialId1).number);
        Assert.Equal(ErrorMessageConstant.REWARD_ALREADY_GET, Error(Send(new C2S_VipGet(1))));
        Assert.Equal(ErrorMessageConstant.REWARD_NOT_REACHED, Error(Send(new C2S_VipGet(2))));
        Assert.Equal(vip.gold, Player.coins);
    }

    [Fact]
    public void TaskRewardIsGivenOnceWhenTheTaskIsFinished()
    {
        Login();
        StaticTaskData task = CoreStaticDataManager.instance.m_dicAllStaticTaskData[1];
        Send(new C2S_GetReward(task.taskId));
        // Before the task is finished the claim is answered with an error that reaches the screen.
        Assert.Contains("error", Harness.Do("show"));
        // Marks the task done on the server; task/getInfos then refreshes TaskInfo so its progress
        // reaches the target.
        ParkourManager.getTaskManager().updateTaskCompletedLevel(Player.id, 1);
        Send(new C2S_EmpytMessage("task/getInfos"));
        Assert.Equal(CoreDataManager.TaskInfo[task.taskId].targetProgress, CoreDataManager.TaskInfo[task.taskId].progress);
        Send(new C2S_GetReward(task.taskId));
        Assert.Equal(task.rewardNum1, Player.coins);
        // A claimed task leaves TaskInfo; a third claim reports failure and coins stay at one
        // reward.
        Assert.False(CoreDataManager.TaskInfo.ContainsKey(task.taskId));
        Assert.False(Read<S2C_TaskResult>(Send(new C2S_GetReward(task.taskId)), CustomMessageType.TASK_GETREWARD).success);
        Assert.Equal(task.rewardNum1, Player.coins);
    }

    [Fact]
    public void MonthCardGivesItsDailyCansOnceADay()
    {
        Login();
        int daily = CoreStaticDataManager.instance.m_dicStaticMallData[10001].parameter1;
        ReportPaid(10001);
        // Paying grants the first day's cans at once and leaves 29 days; a second info request the
        // same day adds nothing.
        Assert.Equal(daily, CoreDataManager.DailyMonthCardGet.result);
        Assert.Equal(29, CoreDataManager.DailyMonthCardGet.leftDay);
        Assert.Equal(daily, Player.energyCan);
        Send(new C2S_GetMonthCardInfo());
        Assert.Equal(daily, Player.energyCan);
        // Moving the last grant back one day makes the next info request a new day: cans are
        // granted again and leftDay drops to 28, e.g. a daily amount of 5 gives 10 in total.
        Player.monthCardDate = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss");
        Send(new C2S_GetMonthCardInfo());
        Assert.Contains("成功领取" + daily + "能量罐", Harness.Do("show"));
        Assert.Equal(28, CoreDataManager.DailyMonthCardGet.leftDay);
        Assert.Equal(2 * daily, Player.energyCan);
    }

    [Fact]
    public void PowerActivityGivesStaminaOncePerWindow()
    {
        Login();
        // The activity data is one shared object, so its window is changed in place and restored
        // in finally for later tests.
        StaticActiviyPowerData power = CoreStaticDataManager.instance.DicStaticActivityPowerData;
        string start = power.startTime1, end = power.endTime1;
        try
        {
            // A window spanning the whole day lets the claim succeed whatever the clock reads.
            power.startTime1 = "00:00";
            power.endTime1 = "23:59:59.9999999";
            Send(new C2S_GetPowerAC());
            Assert.Equal(1, CoreDataManager.PowerActivityInfo);
            Send(new C2S_GetPowerReward(power.id));
            Assert.Contains("领取成功", Harness.Do("show"));
            // The assertion takes the power before the reward to be 50; PowerActivityInfo is 1
            // while claimable and 0 once taken.
            Assert.Equal(50 + power.rewardNum1, Player.power);
            Assert.Equal(ErrorMessageConstant.REWARD_ALREADY_GET, Error(Send(new C2S_GetPowerReward(power.id))));
            Send(new C2S_GetPowerAC());
            Assert.Equal(0, CoreDataManager.PowerActivityInfo);
        }
        finally
        {
            power.startTime1 = start;
            power.endTime1 = end;
        }
    }

    [Fact]
    public void SpendActivitiesRewardTodaysSpendOnce()
    {
        Login();
        StaticActiviyECSpendData first = CoreStaticDataManager.instance.DicStaticActivityECSpendData[0];
        StaticActiviyECSpendData second = CoreStaticDataManager.instance.DicStaticActivityECSpendData[1];
        Player.energyCan = first.conditionValue;
        // The drop from first.conditionValue to 0 counts as today's can spend, so ECActivityInfo
        // reports exactly that amount and the first tier is reached.
        Player.energyCan = 0;
        Send(new C2S_GetECAC());
        Assert.Equal(first.conditionValue, CoreDataManager.ECActivityInfo);
        Send(new C2S_GetECACReward(first.id));
        Assert.Equal(first.rewardNum1, Player.coins);
        Assert.Equal(ErrorMessageConstant.REWARD_ALREADY_GET, Error(Send(new C2S_GetECACReward(first.id))));
        // The second tier needs more than that spend; with no money spent, the money tier is
        // refused too.
        Assert.Equal(ErrorMessageConstant.REWARD_NOT_REACHED, Error(Send(new C2S_GetECACReward(second.id))));
        StaticActiviyRMBSSpendData rmb = CoreStaticDataManager.instance.DicStaticActivityRMBSpendData[0];
        Assert.Equal(ErrorMessageConstant.REWARD_NOT_REACHED, Error(Send(new C2S_GetRMBACReward(rmb.id))));
        // the first assignment only arms the counter, as a load does
        Player.money = 0;
        // Raising money by rmb.conditionValue counts as today's money spend; the reward cans land
        // on a balance of 0, so energyCan equals rewardNum1.
        Player.money += rmb.conditionValue;
        Send(new C2S_GetRMBAC());
        Assert.Equal(rmb.conditionValue, CoreDataManager.RMBActivityInfo);
        Send(new C2S_GetRMBACReward(rmb.id));
        Assert.Equal(rmb.rewardNum1, Player.energyCan);
    }

    [Fact]
    public void PaidGiftPackIsGrantedOnceWithItsFlag()
    {
        Login();
        // parameter1 is the gift's can count, parameter2 its item id and parameterB that item's
        // count.
        StaticMallData daily = CoreStaticDataManager.instance.m_dicStaticMallData[50001];
        ReportPaid(50001);
        Assert.Equal(daily.parameter1, Player.energyCan);
        Assert.Equal(daily.parameterB, Player.items.Find(i => i.itemId == daily.parameter2).number);
        Assert.Equal(1, Player.dailyData[DailyDataKeyConstant.MALL_50001]);
        Assert.DoesNotContain(CoreDataManager.Instance.PackgeInfoCanBuy, m => m.id == 50001);
        ReportPaid(50003);
        // Pack 50003 adds the role in its parameter1 as a second role, flagged in persistenceData
        // rather than dailyData; a count of 2 shows one addition.
        Assert.Equal(CoreStaticDataManager.instance.m_dicStaticMallData[50003].parameter1, Player.roles[1].roleId);
        Assert.Equal(1, Player.persistenceData[PersistenceDataKeyConstant.MALL_50003]);
        Assert.Equal(2, Player.roles.Count);
    }

    [Fact]
    public void PaidChargeGivesCansMoneyVipAndTheFirstChargeBonusOnce()
    {
        Login();
        StaticMallData pack = CoreStaticDataManager.instance.m_dicStaticMallData[10003];
        ReportPaid(10003);
        Assert.Contains("充值成功", Harness.Do("show"));
        // The first charge gives twice parameter1 cans, the second only parameter1: with
        // parameter1 at 10, cans go 20 then 30 while money goes price then twice price.
        Assert.Equal(2 * pack.parameter1, CoreDataManager.PlayerInfoData.energyCan);
        Assert.Equal(pack.price, CoreDataManager.PlayerInfoData.money);
        Assert.Equal(1, Array.Find(CoreDataManager.FirstRechargeInfo.firstCharge, f => f.itemId == 10003).fistCharge);
        ReportPaid(10003);
        Assert.Equal(3 * pack.parameter1, Player.energyCan);
        Assert.Equal(2 * pack.price, Player.money);
        // The expected level is the highest whose experience the money reaches; with experiences
        // 0, 50 and 100 and money 60, it is the 50 row's level.
        int vipLevel = 0;
        foreach (StaticVipData vip in CoreStaticDataManager.instance.m_dicStaticVIPData.Values)
        {
            if (Player.money >= vip.experience) vipLevel = Math.Max(vipLevel, vip.level);
        }
        Assert.Equal(vipLevel, CoreDataManager.PlayerInfoData.vipLevel);
    }

    [Fact]
    public void FirstReviveOfTheDayIsPaidForThenFiftyCans()
    {
        Login();
        // as the client sends it after the paid 60001 (the first of the day) or by BuyReborn; the success
        // handler revives the running game, so only the revive count is dispatched here
        IAPController.C2SBuyByRMB revive = new IAPController.C2SBuyByRMB(60001, "mall/buyReBorn");
        // The first revive of the day costs no cans and counts one REBORN.
        Assert.Equal(1, Read<S2C_ResultCode>(Reply(revive), CustomMessageType.BUY_RELIVE_SUCCED).resultCode);
        Assert.Equal(0, Player.energyCan);
        Assert.Equal(1, Player.dailyData[DailyDataKeyConstant.REBORN]);
        List<CustomMessageBase> reply = Reply(revive);
        // A later revive needs cans; with none, the result is 0 with CAN_NOT_ENOUGH.
        Assert.Equal(0, Read<S2C_ResultCode>(reply, CustomMessageType.BUY_RELIVE_SUCCED).resultCode);
        Assert.Equal(ErrorMessageConstant.CAN_NOT_ENOUGH, Error(reply));
        Player.energyCan = 50;
        reply = Reply(revive);
        // With 50 cans it succeeds and leaves 0; ReliveCount reads 2, the two successful revives,
        // though only this reply's RELIVE_TIMES is dispatched.
        MessageHandlerManager.Instance.InvokeMethod(reply.Find(m => m.msgType == CustomMessageType.RELIVE_TIMES));
        Assert.Equal(2, CoreDataManager.Instance.ReliveCount);
        Assert.Equal(1, Read<S2C_ResultCode>(reply, CustomMessageType.BUY_RELIVE_SUCCED).resultCode);
        Assert.Equal(0, Player.energyCan);
    }
}
