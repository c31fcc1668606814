// The local server's routes, sent through ServerHandlerManager.Instance.Invoke with the body the client's own
// C2S_* request makes, and read back with the client's S2C_* classes and from the saved player.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using LitJson;
using PersistenceData;
using ServerSimulation;
using UnityEngine;
using Xunit;

public class ServerRouteTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so these steps run before each one, and each
    /// test starts from the player they leave. The later numbers lean on that state: coins start at
    /// 0, power at 50, and role 1 is at level 1 with one star.
    /// </summary>
    public ServerRouteTests()
    {
        Harness.Start();
        // the parameterless constructor resets the currency guards as a load does
        new POPlayerData();
        // a new player's day starts with its first daily reset, which the game runs on the next access
        PersistenceDataManager.ResetDailyData(Player);
    }

    /// <summary>
    /// Read anew on each access, so a test always sees the object PersistenceDataManager holds at
    /// that moment, the one the server handlers change.
    /// </summary>
    static POPlayerData Player { get { return PersistenceDataManager.Player; } }

    static CoreStaticDataManager Data { get { return CoreStaticDataManager.instance; } }

    /// <summary>
    /// Takes the route and body from the request object itself, so the client's own serialization
    /// is what gets tested. The reply string goes through LitJson into PackageMessage, which splits
    /// it into its typed messages.
    /// </summary>
    static List<CustomMessageBase> Send(C2SMessageBase request)
    {
        string reply = ServerHandlerManager.Instance.Invoke(request.GetUrl(), request.GetJsonData());
        return new global::PackageMessage(JsonMapper.ToObject(reply)).messages;
    }

    /// <summary>
    /// Only the first message of the given type is read. The assert names the missing type number,
    /// so a test fails with that message instead of a null reference.
    /// </summary>
    static T Read<T>(List<CustomMessageBase> reply, ushort type)
    {
        CustomMessageBase msg = reply.Find(m => m.msgType == type);
        Assert.True(msg != null, "no message " + type);
        return msg.DeSerialize<T>();
    }

    /// <summary>
    /// Fails through Read if the reply holds no ERROR_MSG, so each call here also checks that the
    /// route refused.
    /// </summary>
    static int Error(List<CustomMessageBase> reply)
    {
        return Read<S2C_ErrorInfo>(reply, CustomMessageType.ERROR_MSG).errorCode;
    }

    static C2S_GameSettle Settle(int levelId, int finish, int kills, int bosses)
    {
        // the request as the run builds it, without a running game behind it
        C2S_GameSettle settle = (C2S_GameSettle)RuntimeHelpers.GetUninitializedObject(typeof(C2S_GameSettle));
        settle.levelID = levelId;
        settle.finish = finish;
        // 60 seconds alive feeds the score check in the scene-settle test: 60 * 1000 * 10 / 10000
        // = 60.
        settle.liveTime = 60;
        settle.hitEnermy = kills;
        settle.killBossCount = bosses;
        // One entry for NPC 101 carries every kill, so the score adds kills times that NPC's
        // n_killScore.
        settle.enermyList = new List<EnermyReward> { new EnermyReward { enermyId = 101, number = kills } };
        settle.itemList = new List<ItemReward>();
        return settle;
    }

    [Fact]
    public void LoginSendsTheNewPlayer()
    {
        // Login leaves firstLogin at 0 (checked on 191).
        List<CustomMessageBase> reply = Send(new C2S_LoginInfo("device", ""));
        S2C_PlayerInfoData info = Read<S2C_PlayerInfoData>(reply, CustomMessageType.PLAYER_INFO);
        Assert.Equal("小玩家", info.nickName);
        Assert.Equal(50, info.power);
        // A new player already holds 50 star records.
        Assert.Equal(50, info.starGet.Count);
        Assert.Equal(4, Read<S2C_ItemBack>(reply, CustomMessageType.ITEMS_BACK).itemBack.Count);
        S2C_RoleBack roles = Read<S2C_RoleBack>(reply, CustomMessageType.ROLE_BACK);
        Assert.Contains(roles.rolesBack, r => r.roleId == 10101 && r.id == 1 && r.level == 1);
        // The hero 10301 is listed unrecruited with id 0 and a price of 200, which is what the
        // recruit test pays in energyCan.
        Assert.Contains(roles.rolesBack, r => r.roleId == 10301 && r.id == 0 && r.roleStore.price1 == 200);
        Assert.Empty(Read<S2C_BuffLst>(reply, CustomMessageType.INIT_BUFF_LIST).buffs);
        Assert.Equal(3, Read<S2C_PackgeGiftInfo>(reply, CustomMessageType.GET_PACKGE_INFO).mallInfos.Count);
        Assert.Equal(0, Read<S2C_VipPackage>(reply, CustomMessageType.VIP_PACKAGE_GET_INFO).resultVIP);
        Assert.Equal(0, Player.firstLogin);
    }

    [Fact]
    public void LoginAfterTheTutorialGrantsTheNovicePackOnce()
    {
        // Setting rookie to 10 makes this login pay pack 201, the same pack the finished-tutorial
        // step pays in the rookie test.
        Player.rookie = 10;
        List<CustomMessageBase> reply = Send(new C2S_LoginInfo("device", ""));
        Assert.Equal(201, Read<S2C_ResultCode>(reply, CustomMessageType.NOVICE_PACKS).resultCode);
        // Coins start at 0 here, so the pack alone brings 500.
        Assert.Equal(500, Player.coins);
        // Rookie set to -1 marks the pack as paid. Because of that, the second login sends no
        // NOVICE_PACKS message, and the rookie test's index -1 is refused.
        Assert.Equal(-1, Player.rookie);
        Assert.DoesNotContain(Send(new C2S_LoginInfo("device", "")), m => m.msgType == CustomMessageType.NOVICE_PACKS);
    }

    [Fact]
    public void BuyRandomBuffDrawsOneOfTheSkillsBuffs()
    {
        // 500 coins is exactly the price: 215 expects 0 left, so the second buy on 216 fails on
        // coins.
        Player.coins = 500;
        List<CustomMessageBase> reply = Send(new C2S_BuyRandomBuf(40001));
        BuffInfo buff = Read<BuffInfo>(reply, CustomMessageType.RANDOM_BUFF_UPDATE);
        // The draw is random between the two buffs of skill 40001, so either id passes.
        Assert.Contains(buff.buffId, new[] { 90002, 90003 });
        Assert.Equal(1, buff.number);
        Assert.Contains(reply, m => m.msgType == CustomMessageType.RANDOM_BUFF_BUY_SUCCED);
        Assert.Equal(buff.buffId, Player.RandomBuff.buffId);
        Assert.Equal(0, Player.coins);
        Assert.Equal(ErrorMessageConstant.COIN_NOT_ENOUGH, Error(Send(new C2S_BuyRandomBuf(40001))));
    }

    [Fact]
    public void SignInGrantsTheDaysRewardOncePerDay()
    {
        // The first sign-in of a fresh player pays 500 coins, taking coins from 0 to 500.
        List<CustomMessageBase> reply = Send(new C2S_SignIn());
        Assert.Equal(500, Read<S2C_PlayerSimpleInfo>(reply, CustomMessageType.PLAYER_INFO_UPDATE).coins);
        Assert.Contains(reply, m => m.msgType == CustomMessageType.SIGN_IN_SUCCED);
        S2C_SignData sign = Read<S2C_SignData>(reply, CustomMessageType.SIGN_IN_INFO);
        Assert.Equal(1, sign.totalSign);
        Assert.Equal(1, sign.signed);
        Assert.Equal(1, Player.persistenceData[PersistenceDataKeyConstant.FIRST_ROUND_SIGN]);
        // The same day's second sign-in is refused and charges nothing, as 230 shows.
        Assert.Equal(ErrorMessageConstant.ALREADY_SIGN_IN, Error(Send(new C2S_SignIn())));
        Assert.Equal(500, Player.coins);

        // the first round's fifth day gives power: with power full it is refused, and still counted as a first-round day
        Player.SignIn.TotalSign = 4;
        Player.persistenceData[PersistenceDataKeyConstant.FIRST_ROUND_SIGN] = 4;
        // Moving LastSign back a day lets the day check pass again without waiting a real day.
        Player.SignIn.LastSign = DateTime.Now.AddDays(-1).ToString();
        Player.power = Player.maxPower;
        // With power already at maxPower, the fifth day's power reward is refused with an error.
        Assert.Contains(Send(new C2S_SignIn()), m => m.msgType == CustomMessageType.ERROR_MSG);
        Assert.Equal(5, Player.persistenceData[PersistenceDataKeyConstant.FIRST_ROUND_SIGN]);
    }

    [Fact]
    public void SignInAddCostsFiftyCansAfterTodaysSignIn()
    {
        // A make-up sign-in before today's sign-in is refused.
        Assert.Equal(ErrorMessageConstant.NO_SIGN_YET, Error(Send(new C2S_SignInAdd())));
        // signed in today with no sign-in counted yet this week, VIP 1 (one make-up)
        Player.SignIn.LastSign = DateTime.Now.ToString();
        Player.vipLevel = 1;
        // No cans at all, so the 50-can make-up is refused.
        Assert.Equal(ErrorMessageConstant.CAN_NOT_ENOUGH, Error(Send(new C2S_SignInAdd())));
        // 50 cans is exactly the cost; 253 expects 0 left.
        Player.energyCan = 50;
        List<CustomMessageBase> reply = Send(new C2S_SignInAdd());
        S2C_PlayerSimpleInfo simple = Read<S2C_PlayerSimpleInfo>(reply, CustomMessageType.PLAYER_INFO_UPDATE);
        Assert.Equal(500, simple.coins);
        Assert.Equal(0, simple.energyCan);
        Assert.Equal(1, Read<S2C_SignData>(reply, CustomMessageType.SIGN_IN_INFO).vipSingedTotal);
        Assert.Equal(1, Read<S2C_SignData>(reply, CustomMessageType.SIGN_IN_INFO).vipSignAdd);
        // The make-up day is added to the total sign-in count.
        Assert.Equal(1, Player.SignIn.TotalSign);
    }

    [Fact]
    public void RecruitPaysAndAddsTheHeroOnce()
    {
        // A fresh player has no energyCan for the 200-can recruit.
        Assert.Equal(ErrorMessageConstant.GAME_CAN_NOT_ENOUGH, Error(Send(new C2S_RoleBuy(2))));
        Player.energyCan = 200;
        List<CustomMessageBase> reply = Send(new C2S_RoleBuy(2));
        S2C_RoleRecruit result = Read<S2C_RoleRecruit>(reply, CustomMessageType.ROLE_RECRUIT_RESULT);
        // 1000 is the success code; a repeat on 272 answers 1001 inside ROLE_RECRUIT_RESULT, not
        // as ERROR_MSG.
        Assert.Equal(1000, result.resultCode);
        Assert.Equal(10301, result.id);
        Assert.Equal(2, Read<S2C_RoleUpdate>(reply, CustomMessageType.PLAYER_ROLEINFO_UPDATE).id);
        Assert.Equal(0, Read<S2C_PlayerSimpleInfo>(reply, CustomMessageType.PLAYER_INFO_UPDATE).energyCan);
        Assert.Equal(10301, Player.getRole(2).roleId);
        // The mall counter MALL_50004 records the purchase once.
        Assert.Equal(1, Player.persistenceData[PersistenceDataKeyConstant.MALL_50004]);
        Assert.Equal(1001, Read<S2C_RoleRecruit>(Send(new C2S_RoleBuy(2)), CustomMessageType.ROLE_RECRUIT_RESULT).resultCode);
    }

    [Fact]
    public void LevelUpIsRefusedWithoutCoinsAtTheStarCapAndAtTheMaximum()
    {
        // A fresh player's 0 coins can't pay for one level of role 1.
        Assert.Equal(ErrorMessageConstant.COIN_NOT_ENOUGH, Error(Send(new C2S_RoleLevelUp(1))));
        Player.coins = 100000;
        // Level 20 is the cap for one star, the level the level-all test stops at.
        Player.getRole(1).level = 20;
        Assert.Equal(ErrorMessageConstant.STAR_NOT_ENOUGH, Error(Send(new C2S_RoleLevelUp(1))));
        Player.getRole(1).level = GeneralConstant.MAX_LEVEL;
        Player.getRole(1).star = 5;
        // At the maximum level, the maximum-level refusal comes even with five stars, and
        // level-all gets the same answer on 285.
        Assert.Equal(ErrorMessageConstant.MAX_LEVEL, Error(Send(new C2S_RoleLevelUp(1))));
        Assert.Equal(ErrorMessageConstant.MAX_LEVEL, Error(Send(new C2S_RoleAllLevel(1))));
        // None of the refusals charged coins.
        Assert.Equal(100000, Player.coins);
    }

    [Fact]
    public void LevelAllLevelsToTheStarCap()
    {
        Player.coins = 100000;
        List<CustomMessageBase> reply = Send(new C2S_RoleAllLevel(1));
        // The result code carries the level reached, 20.
        Assert.Equal(20, Read<S2C_ResultCode>(reply, CustomMessageType.PLAYER_ROLE_ALLLEVEL_SUCCED).resultCode);
        Assert.Contains(reply, m => m.msgType == CustomMessageType.PLAYER_ROLE_ALLLEVEL_RESULTCODE_SUCCED);
        Assert.Equal(20, Player.getRole(1).level);
        // Going from level 1 to level 20 costs 3800 coins in total.
        Assert.Equal(100000 - 3800, Player.coins);
    }

    [Fact]
    public void StarUpTakesCoinsAndMaterials()
    {
        // Star-up at level 1 is refused on level before coins or items are checked.
        Assert.Equal(ErrorMessageConstant.LEVEL_NOT_ENOUGH, Error(Send(new C2S_RoleStarUp(1))));
        Player.getRole(1).level = 20;
        // 2000 coins is exactly the cost; 315 expects 0 left.
        Player.coins = 2000;
        Assert.Equal(ErrorMessageConstant.ITEM_NOT_ENOUGH, Error(Send(new C2S_RoleStarUp(1))));
        // Two of item 0 and one of item 1 are the materials. 316 shows item 0 used up, and 312
        // shows both items sent back in the bag update.
        Player.items[0].number = 2;
        Player.items[1].number = 1;
        List<CustomMessageBase> reply = Send(new C2S_RoleStarUp(1));
        Assert.Contains(reply, m => m.msgType == CustomMessageType.PLAYER_ROLE_STARLEVELUP_SUCCED);
        // The role changes id with its star, from 10101 to 10102.
        Assert.Equal(10102, Read<S2C_RoleUpdateById>(reply, CustomMessageType.ROLE_STARUP_UPDATE).roleid);
        Assert.Equal(2, Read<S2C_BagpackUpdate>(reply, CustomMessageType.PLAYER_BAG_UPDATE).itemBack.Length);
        Assert.Equal(2, Player.getRole(1).star);
        Assert.Equal(10102, Player.getRole(1).roleId);
        Assert.Equal(0, Player.coins);
        Assert.Equal(0, Player.items[0].number);
    }

    [Fact]
    public void EndlessStartCostsFivePowerAndUsesTheBuffs()
    {
        // The buff is held twice, so one use leaves 1 (checked on 326).
        Player.Buffs.Add(new Buff(90002, 2));
        List<CustomMessageBase> reply = Send(new C2S_GameStart(10000));
        Assert.Contains(reply, m => m.msgType == CustomMessageType.ENDLESS_GAME_START_SUCCES);
        // Power goes from 50 to 45.
        Assert.Equal(45, Read<S2C_PlayerSimpleInfo>(reply, CustomMessageType.PLAYER_INFO_UPDATE).power);
        Assert.Equal(1, Read<S2C_BuffLst>(reply, CustomMessageType.BUFF_LIST_UPDATE).buffs[0].number);
        // The relive count is reset to 0 for the run.
        Assert.Equal(0, Read<S2C_ResultCode>(reply, CustomMessageType.RELIVE_TIMES).resultCode);
        // buffList records the buffs used in this run; the endless settle test expects it null
        // after settling.
        Assert.Equal(new List<int> { 90002 }, Player.buffList);
        Player.power = 4;
        // With 4 power, below the cost of 5, the start is refused and nothing is charged (331).
        Assert.Equal(ErrorMessageConstant.POWER_NOT_ENOUGH, Error(Send(new C2S_GameStart(10000))));
        Assert.Equal(4, Player.power);
    }

    [Fact]
    public void StoryStartNeedsAnUnlockedSceneAndPower()
    {
        // Scene 2 is locked for a new player; clearing scene 1 moves battleScene to 2 in the
        // scene-settle test.
        Assert.Equal(ErrorMessageConstant.SCENE_LOCK, Error(Send(new C2S_GameStart(2))));
        Player.power = 4;
        Assert.Equal(ErrorMessageConstant.POWER_NOT_ENOUGH, Error(Send(new C2S_GameStart(1))));
        Player.power = 50;
        Assert.Contains(Send(new C2S_GameStart(1)), m => m.msgType == CustomMessageType.BATTLE_GAME_START_SUCCED);
        Assert.Equal(45, Player.power);
    }

    [Fact]
    public void SceneSettleGivesStarsUnlocksAndTheThreeStarReward()
    {
        // The start comes first, as a run does; without one, the endless settle is refused with
        // MUTI_CALCU.
        Send(new C2S_GameStart(1));
        List<CustomMessageBase> reply = Send(Settle(1, 1, 3, 1));
        // Finish 1 with 3 kills and 1 boss earns three stars; without the kill list on 363, two.
        Assert.Equal(3, Read<BattleSceneStar>(reply, CustomMessageType.BATTLE_STAR_UPDATE).star);
        Assert.Equal(3, Read<S2C_FirstThreeStar>(reply, CustomMessageType.FIRST_THREE_STAR_REWARD).id);
        Assert.Equal(6, Read<S2C_Cards>(reply, CustomMessageType.GAME_OVER_REWARD_CARD).cards.Count);
        int kill = CoreStaticDataManager.instance.m_dicStaticNpcData[101].n_killScore;
        // Worked example: 60 * 1000 * 10 / 10000 = 60 for time, 3 * 3 = 9, and 3 * kill for the
        // three kills of NPC 101.
        Assert.Equal(60 * 1000 * 10 / 10000 + 3 * 3 + 3 * kill, Read<S2C_FinalScore>(reply, CustomMessageType.GAME_SETTLE).score);
        Assert.Equal(2, Player.battleScene);
        Assert.Equal(3, Player.starGet[0].star);
        Assert.Equal(1, Player.scene[0]);
        // The check is at least 1000 coins, so the exact coin total is not pinned down.
        Assert.True(Player.coins >= 1000);
        Assert.Equal(1, Player.items.Find(i => i.itemId == 10003).number);
        // a request without the kill list counts no kills
        C2S_GameSettle noKills = Settle(1, 1, 0, 1);
        noKills.enermyList = null;
        // This second settle of scene 1 reports the stars of this run.
        Assert.Equal(2, Read<BattleSceneStar>(Send(noKills), CustomMessageType.BATTLE_STAR_UPDATE).star);
    }

    [Fact]
    public void EndlessSettleScoresOnceAfterAStart()
    {
        // A settle with no started endless run is refused.
        Assert.Equal(ErrorMessageConstant.MUTI_CALCU, Error(Send(Settle(10000, 1, 2, 0))));
        Send(new C2S_GameStart(10000));
        List<CustomMessageBase> reply = Send(Settle(10000, 1, 2, 0));
        List<S2C_RewardCard> cards = Read<S2C_Cards>(reply, CustomMessageType.GAME_OVER_REWARD_CARD).cards;
        Assert.Equal(6, cards.Count);
        // the card given comes from the endless level's reward groups, the upper one included
        Assert.NotEqual(0, cards[0].rewardType);
        int score = Read<S2C_FinalScore>(reply, CustomMessageType.GAME_SETTLE).score;
        Assert.True(score > 0);
        // Settling clears the buff list the start recorded.
        Assert.Null(Player.buffList);
        // a VIP's first endless win of the day adds the VIP table's score percentage
        Player.vipLevel = 1;
        Send(new C2S_GameStart(10000));
        reply = Send(Settle(10000, 1, 2, 0));
        // Integer arithmetic: for example, a score of 150 with expPercent 2000 gives 150 + 300000
        // / 10000 = 180. The check works only because the same kills give the same base score on
        // the second run.
        Assert.Equal(score + score * Data.m_dicStaticVIPData[1].expPercent / 10000, Read<S2C_FinalScore>(reply, CustomMessageType.GAME_SETTLE).score);
    }

    [Fact]
    public void GetAllCardsChargesCansForTheRest()
    {
        Send(new C2S_GameStart(1));
        // Settling level 1 fills cardTemp with the cards still to be claimed.
        Send(Settle(1, 1, 0, 0));
        // With 0 cans, claiming the rest is refused.
        Assert.Equal(ErrorMessageConstant.CAN_NOT_ENOUGH, Error(Send(new C2S_GetGameAllCard(1))));
        Player.energyCan = 25;
        List<CustomMessageBase> reply = Send(new C2S_GetGameAllCard(1));
        Assert.Contains(reply, m => m.msgType == CustomMessageType.BATTLE_GAME_GETALLCARD);
        // From 25 cans at least 5 remain, so the charge is at most 20.
        Assert.True(Read<S2C_PlayerSimpleInfo>(reply, CustomMessageType.PLAYER_INFO_UPDATE).energyCan >= 5);
        Assert.Null(Player.cardTemp);
        // the cards are taken: a second claim charges nothing
        int cans = Player.energyCan;
        // The route is called through Invoke directly, so its null reply itself can be asserted.
        Assert.Null(ServerHandlerManager.Instance.Invoke("game/getAllCards", new C2S_GetGameAllCard(1).GetJsonData()));
        Assert.Equal(cans, Player.energyCan);
    }

    [Fact]
    public void StarRewardNeedsTheStarsAndIsPaidOnce()
    {
        // A new player has no stars on scene index 0, so reward 1 is refused.
        Assert.Equal(ErrorMessageConstant.STAR_REWAD_GET_FAIL, Error(Send(new C2S_GetStarReward(1))));
        Player.starGet[0].star = 3;
        List<CustomMessageBase> reply = Send(new C2S_GetStarReward(1));
        Assert.Equal(1000, Read<S2C_PlayerSimpleInfo>(reply, CustomMessageType.PLAYER_INFO_UPDATE).coins);
        Assert.Equal(10002, Read<S2C_BagpackUpdate>(reply, CustomMessageType.PLAYER_BAG_UPDATE).itemBack[0].itemId);
        // starRewardGet records 3; that is why the claim on 413 is refused.
        Assert.Equal(3, Read<S2C_ResultCode>(reply, CustomMessageType.UPDATE_STAR_REWARD_GET).resultCode);
        Assert.Equal(3, Player.starRewardGet);
        Assert.Equal(ErrorMessageConstant.STAR_REWAD_GET_FAIL, Error(Send(new C2S_GetStarReward(1))));
    }

    [Fact]
    public void RookiePackageFollowsTheTutorialSteps()
    {
        // A middle tutorial step gets an empty reply; it is only stored in rookie.
        Assert.Empty(Send(new C2S_GuidanceIndex(3)));
        Assert.Equal(3, Player.rookie);
        // The finishing step pays pack 201: 10 energyCan and one of item 0.
        List<CustomMessageBase> reply = Send(new C2S_GuidanceIndex(GameCalculationAction.ROOKIE_FINSH));
        Assert.Equal(201, Read<S2C_ResultCode>(reply, CustomMessageType.NOVICE_PACKS).resultCode);
        Assert.Equal(10, Read<S2C_PlayerSimpleInfo>(reply, CustomMessageType.PLAYER_INFO_UPDATE).energyCan);
        Assert.Equal(1, Player.items[0].number);
        // A repeat finish is refused and pays nothing, as 426 shows.
        Assert.Equal(ErrorMessageConstant.ROOKIE_FINISH, Error(Send(new C2S_GuidanceIndex(GameCalculationAction.ROOKIE_FINSH))));
        Assert.Equal(1, Player.items[0].number);
        // -1, the value login leaves after paying, is refused too.
        Assert.Equal(ErrorMessageConstant.ROOKIE_FINISH, Error(Send(new C2S_GuidanceIndex(-1))));
    }

    [Fact]
    public void SellItemGivesItsPrice()
    {
        Player.items[0].number = 3;
        // Selling 5 of 3 held is refused.
        Assert.Equal(ErrorMessageConstant.BACKPACK_ITEM_NOENOUGH, Error(Send(new C2S_ItemSell(10001, 5))));
        List<CustomMessageBase> reply = Send(new C2S_ItemSell(10001, 2));
        Assert.Equal(1, Read<S2C_BagpackUpdate>(reply, CustomMessageType.PLAYER_BAG_UPDATE).itemBack[0].number);
        // items[0] is item 10001. With coins starting at 0, selling 2 brings 100, which is 50
        // each.
        Assert.Equal(100, Read<S2C_PlayerSimpleInfo>(reply, CustomMessageType.PLAYER_INFO_UPDATE).coins);
        Assert.Contains(reply, m => m.msgType == CustomMessageType.ITEM_SELL_SUCCED);
        Assert.Equal(1, Player.items[0].number);
        Assert.Equal(100, Player.coins);
    }
}
