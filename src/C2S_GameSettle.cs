/*
 * Request messages for starting a level, fetching its cards and settling a finished run, plus the
 * reward entry types that a settlement carries. The settle request copies its counters from
 * GameManager.gameBase when it is constructed, so build it only after the run's stats are final.
 * Later changes to the game state do not reach its int fields, but the two lists are the same list
 * objects the game state holds. Start and settle choose their endpoint by comparing the level id
 * with the first endless battle entry in static data, so that table must be loaded before GetUrl
 * is called.
 */
using System.Collections.Generic;

public class C2S_GameSettle : C2SMessageBase
{
    public int levelID;       //关卡ID
    public int hitEnermy;     //关卡击杀内容
    public int liveTime;      //存活时间
    public List<EnermyReward> enermyList;//击杀物品
    public List<ItemReward> itemList;    //取到的物品
    public int defUse;           //使用次数
    public int killBossCount;    //击杀次数
    public int reliveCount;      //复活次数
    public int getHitCount;      //受击次数
    public int bossFightTime;    //Boss战斗时间
    public int maxComboCount;    //最大连击次数
    public int finish;
    public C2S_GameSettle(int _levelID,int _finish)
    {
        levelID = _levelID;
        hitEnermy = GameManager.gameBase.HitEnermy;
        // The int casts on LiveTime and BossFightTime truncate toward zero, so a live time of 12.9
        // is sent as 12.
        liveTime = (int)GameManager.gameBase.LiveTime;
        enermyList = GameManager.gameBase.EnermyLst;
        itemList = GameManager.gameBase.ItemLst;
        defUse = GameManager.gameBase.UseShieldCount;
        killBossCount = GameManager.gameBase.BossKillCount;
        reliveCount = GameManager.gameBase.ReliveCount;
        getHitCount = GameManager.gameBase.GetHitCount;
        bossFightTime = (int)GameManager.gameBase.BossFightTime;
        maxComboCount = GameManager.gameBase.MaxComboNum;
        finish = _finish;
    }

    public override string GetUrl()
    {
        // Entry 0 of the endless battle table marks endless mode, which settles through
        // game/gameCal. Any other level id settles through game/sceneCal.
        if(levelID == CoreStaticDataManager.instance.m_dicStaticEndlessBattleData[0].id)
        {
            return "game/gameCal";
        }
        else
        {
            return "game/sceneCal";
        }
    }
}

public class C2S_GetGameAllCard : C2SMessageBase
{
    public int id;

    public C2S_GetGameAllCard(int _levelId)
    {
        id = _levelId;
    }

    public override string GetUrl()
    {
        return "game/getAllCards";
    }
}

public class C2S_GameStart:C2SMessageBase
{
    public int id;
    public C2S_GameStart(int _levelID)
    {
        id = _levelID;
    }

    public override string GetUrl()
    {

        if (id == CoreStaticDataManager.instance.m_dicStaticEndlessBattleData[0].id)
        {
            return "game/start";
        }
        else
            return "game/startGameScene";
    }
}

/// <summary>
/// One tally of kills for a single enemy id, sent in the settlement's enermyList.
/// </summary>
public class EnermyReward
{
    ///<summary>
    /// 敌机ID 
    ///</summary>
    public int enermyId;
    public int number;
    public int EnermyId { get { return enermyId; } }
    public int Number { get { return number; } }
}

public class ItemReward
{
    /// <summary>
    /// 道具ID
    /// </summary>
    public int itemId;
    /// <summary>
    /// 数量
    /// </summary>
    public int number;

    public int ItemId { get { return itemId; } }
}
