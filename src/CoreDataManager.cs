/*
 * Client-side cache of server state: player info, item and role bags, buff bar, mall, tasks,
 * sign-in, ranking, first recharge, month card, VIP and gift packages, plus battle values shared
 * by the game and battle screens. Most of this lives in static fields, so every instance and the
 * lazily created Instance singleton see the same data. Init methods store or replace a whole
 * server payload, and Update methods patch it in place, several of them treating -1 in a field as
 * "unchanged". An Init call must run before the matching Update, getter or computed property,
 * because those dereference the stored payload without a null check. Several updates also refresh
 * MainSceneTopUI when it is registered and in view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LitJson;



public class CoreDataManager
{
    public static RoleData SelectedRoleData;
    public static RoleData RealRoleData;

    #region 缓存游戏界面和战斗界面共用数据
    /// <summary>
    /// BattleData is an instance field, unlike most of the cache, so other code shares it only by
    /// going through Instance.
    /// </summary>
    public StaticBattleSceneData BattleData;            //场景数据
    public static BuffInfo[] InGameBufLst;
    public static S2C_FinalScore FinalScore;            //最后的游戏的分数
    public static S2C_Cards RewardCards;                //抽到的卡牌
    public delegate void LoginAction();
    public LoginAction loginAction;
    public bool IsWaitGuidance;
    public static List<S2C_RewardCard> GuidanceCoinRward;
    public ushort ReliveCount;
    public static int CurrBattleStar;
    public static int HistoryScore;
    public static BuffInfo RandomBuff;
    public int cameraFlag;

    #endregion

    #region 界面UI
    public static bool LoginSucces;
    public int GamePlayTimes;
    public int IsFirstLogin;
    public int PopPackShowCount;
    public int GuidanceIndex;
    public static bool IsGetGuidanceReward;
    #endregion

    #region 静态成员
    /// <summary>
    /// Created on the first read of Instance and reused for every later read.
    /// </summary>
    private static CoreDataManager m_instance;
    private static S2C_PlayerInfoData m_playerInfoData;   // 玩家信息                  
    private static S2C_ItemBack m_itemBack;               // 道具背包 
    private static S2C_RoleBack m_roleBack;               // 角色背包 
    private static S2C_BuffLst m_buffLst;                 // 道具栏
    public static S2C_PackgeGiftInfo m_packgeInfo;       //礼包信息
    /// <summary>
    /// Mirrors the count of buff 90005, kept in step by InitBuffLst and UpdateBuffLst. It starts at
    /// 0.
    /// </summary>
    public static int m_ShieldBuffCount;                 // 玩家盾的数量
    #endregion

    #region 登陆需保存的信息
    private int m_UDID;
    public static CoreDataManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new CoreDataManager();
            }
            return m_instance;
        }
    }

    public static S2C_PlayerInfoData PlayerInfoData { get { return m_playerInfoData; } }
    public static S2C_ItemBack ItemBack { get { return m_itemBack; } }
    public static S2C_RoleBack RoleBack { get { return m_roleBack; } }
    public static S2C_BuffLst BuffLst { get { return m_buffLst; } }
    /// <summary>
    /// Both computed lists are rebuilt on every read, so each read returns a new list that callers
    /// can change without affecting the cache.
    /// </summary>
    public List<int> PackgeIdRandomLst { get { return ReturnRandomPackgeId(); } }
    public List<S2C_MallItem> PackgeInfoCanBuy { get { return ReturnPackgeInfo(); } }
    public static int ShieldBuffCount { get { return m_ShieldBuffCount; } }
    public int UDID { get { return m_UDID; } set { m_UDID = value; } }
    public static uint CurrentRountCount = 1;   //目前轮数 默认初始轮

    //活动武器开放 状态
    public static ushort PowerActivityInfo;
    public static ushort ECActivityInfo;
    //rmb 限量
    public static ushort RMBActivityInfo;

    #endregion

       

    #region 商店信息
    public Dictionary<int, RoleInfo> roleInfoDIC;
    private static Dictionary<int, S2C_MallItem> m_MallInfo;    //全部商品
    private static S2C_MallItem[] m_PowerMallInfo;              //金条条目
    private static S2C_MallItem[] m_CoinMallInfo;               //金币条目
    private static S2C_MallItem[] m_EnergyMallInfo;             //能量条目
    private static S2C_MallItem[] m_BuffMallInfo;               //道具条目
    private static S2C_MallItem[] m_GiftMallInfo;               //礼包条目

    /// <summary>
    /// Starts empty and is filled by InitPlayerInfo from the login payload.
    /// </summary>
    private string m_Token = string.Empty;
    public string Token { get { return m_Token; } }

    public static Dictionary<int,S2C_MallItem> MallInfo { get { return m_MallInfo; } }
    public static S2C_MallItem[] PowerMallInfo { get { return m_PowerMallInfo; } }
    public static S2C_MallItem[] CoinMallInfo { get { return m_CoinMallInfo; } }
    public static S2C_MallItem[] EnergyMallInfo { get { return m_EnergyMallInfo; } }
    public static S2C_MallItem[] BuffMallInfo { get { return m_BuffMallInfo; } }
    public static S2C_MallItem[] GiftMallInfo { get { return m_GiftMallInfo; } }
    #endregion

    #region 任务信息

    public static List<StaticTaskData> TaskData;
    public static List<StaticTaskData> AchiveData;

    private static Dictionary<int, S2C_TaskInfoMessage> m_TaskInfo;
    private static List<S2C_TaskInfoMessage> m_TaskData;
    public static Dictionary<int, S2C_TaskInfoMessage> TaskInfo { get { return m_TaskInfo; } }
    #endregion

    #region FirstRecharge info
    private static S2C_FirstRecharge m_FirstRecharge;
    public static S2C_FirstRecharge FirstRechargeInfo { get { return m_FirstRecharge; } }

    #endregion

    #region 
    private static S2C_MonthCardInfo m_DailyMonthCardGet;
    public static S2C_MonthCardInfo DailyMonthCardGet { get { return m_DailyMonthCardGet; } }
    #endregion

    #region VIP信息   

    private static List<Vipinfo> m_VIPInfo;         //vip
    public static List<Vipinfo> VIPInfo { get { return m_VIPInfo; } }
    private static int m_VipPackageInfo;            //vip礼包的信息
    public static int VipPackageInfo { get { return m_VipPackageInfo; } }
    #endregion

    #region 天数登录信息
    private static S2C_SignData m_SignData;
    public static S2C_SignData SignData { get { return m_SignData; } }
    #endregion

    #region 排行榜信息

    private static S2C_RankInfo m_rankInfo;
    public static S2C_RankInfo RankInfo { get { return m_rankInfo; } }

    private static S2C_PlayerRankInfo m_playerRankInfo;
    public static S2C_PlayerRankInfo PlayerRankInfo { get { return m_playerRankInfo; } }

    #endregion

    #region 玩家信息初始化

    /// <summary>
    /// 我的玩家信息
    /// </summary>
    /// <param name="_data"></param>
    /// 
    public void InitPlayerInfo(S2C_PlayerInfoData _data)
    {
        // The payload is stored first because the token, UDID, first-login flag and guidance index
        // are all read back through m_playerInfoData. The energy countdown is started only after
        // that data is in place.
        m_playerInfoData = _data;
        m_Token = m_playerInfoData.token;
        SetUDID(m_playerInfoData.udid);

        IsFirstLogin = m_playerInfoData.firstLogin;
        GuidanceIndex = m_playerInfoData.rookie;

        UIManager.Instance.EnergyTimeDown();
    }
    /// <summary>
    /// 我的道具背包
    /// </summary>
    /// <param name="_data"></param>
    public void InitItemBack(S2C_ItemBack _data)
    {
        m_itemBack = _data;
    }
    /// <summary>
    /// 我的角色包
    /// </summary>
    /// <param name="_data"></param>
    public void InitRoleBack(S2C_RoleBack _data)
    {
        m_roleBack = _data;
    }

    /// <summary>
    /// 登陆成功接受登陆信息后调用
    /// </summary>
    /// <param name="_UDID"></param>
    public void SetUDID(int _UDID)
    {
        m_UDID = _UDID;
    }

    #endregion

    #region 商城物品初始化

    /// <summary>
    /// 初始化商品列表
    /// </summary>
    /// <param name="_mallInfo"></param>
    public void InitMallInfo(List<S2C_MallItem> _mallInfo)
    {
        // The dictionary is rebuilt from scratch on each call. Dictionary.Add throws
        // ArgumentException on a repeated id, which would leave the dictionary partly filled and
        // the typed arrays still holding the previous call's data.
        m_MallInfo = new Dictionary<int, S2C_MallItem>();
        foreach (S2C_MallItem tmpInfo in _mallInfo)
        {
            m_MallInfo.Add(tmpInfo.id, tmpInfo);
        }

        // The same items are split by itemType 1 to 5 into arrays. Items with any other itemType
        // appear only in m_MallInfo, and a type with no items yields an empty array rather than
        // null.
        m_PowerMallInfo = _mallInfo.FindAll(info => { return info.itemType == 1; }).ToArray();
        m_CoinMallInfo = _mallInfo.FindAll(info => { return info.itemType == 2; }).ToArray();
        m_EnergyMallInfo = _mallInfo.FindAll(info => { return info.itemType == 3; }).ToArray();
        m_BuffMallInfo = _mallInfo.FindAll(info => { return info.itemType == 4; }).ToArray();
        m_GiftMallInfo = _mallInfo.FindAll(info => { return info.itemType == 5; }).ToArray();
    }
    /// <summary>
    /// vip信息
    /// </summary>
    /// <param name="_vipInfo"></param>
    public void InitVipInfo(List<Vipinfo> _vipInfo)
    {
        m_VIPInfo = _vipInfo;
    }
    #endregion

    #region 登陆天数

    public void InitSignInDta(S2C_SignData _signInData)
    {
        // The first call stores the payload as it is, including any -1 fields. Later calls merge
        // field by field, where -1 keeps the current value: with signed stored as 3, an incoming
        // -1 keeps 3 and an incoming 4 replaces it.
        if (m_SignData == null)
        {
            m_SignData = _signInData;
        }
        else
        {
            m_SignData.totalSign = _signInData.totalSign == -1 ? m_SignData.totalSign : _signInData.totalSign;
            m_SignData.signed = _signInData.signed == -1 ? m_SignData.signed : _signInData.signed;
            m_SignData.maxSigned = _signInData.maxSigned == -1 ? m_SignData.maxSigned : _signInData.maxSigned;
            m_SignData.vipSignAdd = _signInData.vipSignAdd == -1 ? m_SignData.vipSignAdd : _signInData.vipSignAdd;
            m_SignData.vipSingedTotal = _signInData.vipSingedTotal == -1 ? m_SignData.vipSingedTotal : _signInData.vipSingedTotal;
            m_SignData.round = _signInData.round == -1 ? m_SignData.round : _signInData.round;
        }

    }
    #endregion

    #region 任务信息

    public void InitTaskInfo(List<S2C_TaskInfoMessage> _taskInfo)
    {
        // All three collections are replaced, so each call discards the previous task state. A
        // repeated taskId makes Dictionary.Add throw partway through.
        m_TaskInfo = new Dictionary<int, S2C_TaskInfoMessage>();
        TaskData = new List<StaticTaskData>();
        AchiveData = new List<StaticTaskData>();

        m_TaskData = _taskInfo;

        for(int i=0;i<_taskInfo.Count;i++)
        {
            m_TaskInfo.Add(_taskInfo[i].taskId, _taskInfo[i]);

            // Each task's static definition decides its list: taskType 1 goes to TaskData, 2 to
            // AchiveData, and any other type to neither.
            StaticTaskData tmpData = CoreStaticDataManager.instance.GetTaskDataById(_taskInfo[i].taskId);
            if(tmpData.taskType == 1)
            {
                TaskData.Add(tmpData);
            }
            else if(tmpData.taskType == 2)
            {
                AchiveData.Add(tmpData);
            }
        }
    }

    /// <summary>
    /// Returns the static taskType of the first task, in server order, whose progress equals its
    /// target, or 0 if none does. For example, tasks at 2/5 and then 5/5 of type 2 return 2.
    /// Because the test is exact equality, progress past the target is not counted. InitTaskInfo
    /// must run first.
    /// </summary>
    public int CheckTask()
    {
        for (int i = 0; i < m_TaskData.Count; i++)
        {
            if (m_TaskData[i].progress == m_TaskData[i].targetProgress)
            {
                StaticTaskData tmpTaskData = CoreStaticDataManager.instance.GetTaskDataById(m_TaskData[i].taskId);
                return tmpTaskData.taskType;
            }
        }
        return 0;
    }
    #endregion

    #region 排行榜

    public void InitRankInfo(S2C_RankInfo _data)
    {
        m_rankInfo = _data;
    }
    
    public void InitPlayerRankInfo(S2C_PlayerRankInfo _data)
    {
        m_playerRankInfo = _data;
    }
    #endregion

    #region FistRecharge Infomation

    public void InitFirstRechargeInfo(S2C_FirstRecharge data)
    {
        m_FirstRecharge = data;
    }

    #endregion

    #region 道具栏

    public void InitBuffLst(S2C_BuffLst _data)
    {
        m_buffLst = _data;
        // Scans every buff without stopping at a match, so if 90005 appears twice the last entry
        // wins. If 90005 is absent, the previous shield count is kept.
        foreach (BuffInfo info in m_buffLst.buffs)
        {
            if (info.buffId == 90005)
            {
                m_ShieldBuffCount = info.number;
            }
        }
    }
    #endregion

    #region 月卡signin or getly
    public void InitMonthCardInfo(S2C_MonthCardInfo _data)
    {
        m_DailyMonthCardGet = _data;
    }
    #endregion

    #region 礼包

    public void InitActivityInfo(S2C_PackgeGiftInfo _data)
    {
        m_packgeInfo = _data;
        // The top bar is refreshed only when it is registered and visible. The gift count comes
        // from PackgeInfoCanBuy, which reads the payload just stored.
        if (UIManager.isContian<MainSceneTopUI>()
            && UIManager.GetUI<MainSceneTopUI>().IsInThisView)
        {
            UIManager.GetUI<MainSceneTopUI>().UpdateGiftCount(PackgeInfoCanBuy.Count);
        }
        
        
    }
    /// <summary>
    /// Starts from all gift mall items (itemType 5) and removes each one whose package entry has
    /// mallData 1. It dereferences both GiftMallInfo and m_packgeInfo, so InitMallInfo and
    /// InitActivityInfo must both have run.
    /// </summary>
    List<S2C_MallItem> ReturnPackgeInfo()
    {
        List<S2C_MallItem> tmpLst= GiftMallInfo.ToList();
        foreach (PackgeGiftData info in m_packgeInfo.mallInfos)
        {
            for (int i = 0; i < GiftMallInfo.Length; i++)
            {
                if (GiftMallInfo[i].id == info.mallId && info.mallData == 1)
                {
                    tmpLst.Remove(GiftMallInfo[i]);
                }
            }
        }

        return tmpLst;
    }

    /// <summary>
    /// Starts from four fixed mall ids and drops each one whose package entry has mallData 1.
    /// Unlike ReturnPackgeInfo, it handles a missing package payload by returning all four ids.
    /// </summary>
    List<int> ReturnRandomPackgeId()
    {
        List<int> tmpLst = new List<int>();
        tmpLst.Add(50002);
        tmpLst.Add(50003);
        tmpLst.Add(50004);
        tmpLst.Add(10001);
        

        if (m_packgeInfo == null)
        {
            return tmpLst;
        }

        foreach (PackgeGiftData info in m_packgeInfo.mallInfos)
        {
            for (int i = 0; i < tmpLst.Count; i++)
            {
                // List.Remove drops the first occurrence of the value, and since the four ids are
                // distinct, that is the matched one.
                if (tmpLst[i] == info.mallId && info.mallData == 1)
                {
                    tmpLst.Remove(tmpLst[i]);
                }
            }
        }

        return tmpLst;
    }

    #endregion

    #region

    public RoleData GetCatWomen()
    {
        // Builds a fixed role (roleId 10301, level 20, star 1) that borrows roleStore from the
        // first role in the bag, so the role bag must be loaded and non-empty.
        RoleData tmpData = new RoleData(new S2C_RoleBagData() { roleId = 10301, id = 1, level = 20, star = 1, roleStore=RoleBack.rolesBack[0].roleStore });
        return tmpData;
    }


    #endregion



    #region update

    public void UpdatePlayerInfo(S2C_PlayerSimpleInfo _info)
    {
        // Uses the same merge as InitSignInDta, where -1 means unchanged: an incoming coins of -1
        // keeps the old coins.
        PlayerInfoData.energyCan = _info.energyCan == -1 ? PlayerInfoData.energyCan : _info.energyCan;
        PlayerInfoData.coins = _info.coins == -1 ? PlayerInfoData.coins : _info.coins;
        PlayerInfoData.money = _info.money == -1 ? PlayerInfoData.money : _info.money;
        PlayerInfoData.power = _info.power == -1 ? PlayerInfoData.power : _info.power;
        PlayerInfoData.maxPower = _info.maxPower == -1 ? PlayerInfoData.maxPower : _info.maxPower;
        PlayerInfoData.vipLevel = _info.vipLevel == -1 ? PlayerInfoData.vipLevel : _info.vipLevel;
        PlayerInfoData.countDown = _info.countDown == -1 ? PlayerInfoData.countDown : _info.countDown;

        // If the server sent a countdown, the energy timer restarts with it. Otherwise, once power
        // has reached maxPower, the countdown is set to 0 before the restart. For example, power
        // 50 with maxPower 50 and countdown -1 sets the countdown to 0.
        if (_info.countDown != -1)
        {
            UIManager.Instance.EnergyTimeDown();
        }
        else
        {
            if (PlayerInfoData.power >= PlayerInfoData.maxPower)
            {
                PlayerInfoData.countDown = 0;
                UIManager.Instance.EnergyTimeDown();
            }
        }
        if (UIManager.isContian<MainSceneTopUI>()
          && UIManager.GetUI<MainSceneTopUI>().IsInThisView)
        {
            UIManager.GetUI<MainSceneTopUI>().ReInitLabel();
            
                
        }
    }

    public void UpdateBagpackInfo(S2C_BagpackUpdate _info)
    {
        // Merges by itemId. An existing entry gets the new absolute number, not a delta, and a
        // missing item is appended. Items absent from the update are left as they are, and a
        // number of 0 is stored rather than removed.
        for (int i = 0; i < _info.itemBack.Length; i++)
        {
            if (m_itemBack.itemBack.FirstOrDefault(obj => { return obj.itemId == _info.itemBack[i].itemId; }) != null)
            {
                m_itemBack.itemBack.FirstOrDefault(obj => { return obj.itemId == _info.itemBack[i].itemId; }).number = _info.itemBack[i].number;
            }
            else
            {
                S2C_ItempackInfo tmpInfo = new S2C_ItempackInfo();
                tmpInfo.itemId = _info.itemBack[i].itemId;
                tmpInfo.number = _info.itemBack[i].number;
                m_itemBack.itemBack.Add(tmpInfo);
            }
        }
    }

    public void UpdateRoleUpdate(S2C_RoleUpdate _info)
    {
        // Matches by roleId and rewrites that role's slot id. If no role matches, the update is
        // ignored.
        S2C_RoleBagData tmpData = RoleBack.rolesBack.FirstOrDefault(role => { return role.roleId == _info.roleId; });
        if (tmpData != null)
        {
            tmpData.id = _info.id;
        }
    }

    public void UpdateBuffLst(S2C_BuffLst _data)
    {
        for (int i = 0; i < _data.buffs.Count; i++)
        {
            // Merges by buffId. A count of 0 removes a known buff, any other count overwrites it,
            // and an unknown buff is appended even when its count is 0. The shield count follows
            // buff 90005 even when it drops to 0.
            BuffInfo tmpInfo = m_buffLst.buffs.Find(b => { return b.buffId == _data.buffs[i].buffId; });
            if (tmpInfo != null)
            {
                if (_data.buffs[i].number == 0)
                {
                    m_buffLst.buffs.Remove(tmpInfo);
                }
                else
                {
                    tmpInfo.number = _data.buffs[i].number;
                }
            }
            else
            {
                m_buffLst.buffs.Add(_data.buffs[i]);
            }
            if (_data.buffs[i].buffId == 90005)
            {
                m_ShieldBuffCount = _data.buffs[i].number;
            }
        }
    }

    public void UpdateRoleById(S2C_RoleUpdateById data)
    {
        // Looks up the slot by id three times, and First throws InvalidOperationException if no
        // slot has that id. The star comes from the new role's static data and the level is
        // derived as (star - 1) × 20, so star 3 gives 40 and star 1 gives 0.
        RoleBack.rolesBack.First(role => { return role.id == data.id; }).roleId = data.roleid;
        RoleBack.rolesBack.First(role => { return role.id == data.id; }).star = CoreStaticDataManager.instance.GetRoleByID(data.roleid).star;
        RoleBack.rolesBack.First(role => { return role.id == data.id; }).level = (CoreStaticDataManager.instance.GetRoleByID(data.roleid).star - 1) * 20;
    }

    public void UpdateSignInInfo()
    {
        // Only totalSign changes here. The other sign-in fields are left as they are.
        m_SignData.totalSign++;
    }

    public void UpdateRoleBagById(int _id, int _roleId)
    {
        // Rewrites every slot with a matching id, not just the first.
        for (int i = 0; i < RoleBack.rolesBack.Length; i++)
        {
            if (RoleBack.rolesBack[i].id == _id)
            {
                RoleBack.rolesBack[i].roleId = _roleId;
            }
        }
    }

    public void UpdateCoreRoleBag(int _id, int _level)
    {
        for (int i = 0; i < RoleBack.rolesBack.Length; i++)
        {
            if (RoleBack.rolesBack[i].id == _id)
            {
                RoleBack.rolesBack[i].level = _level;

            }
        }
    }

    public void UpdateFirstRecharge(S2C_FirstRecharge _data)
    {
        // Only the first entry of the incoming payload is used, matched by itemId. An empty
        // incoming firstCharge throws as soon as one stored entry is compared against it.
        foreach (FirstRechargeData subData in m_FirstRecharge.firstCharge)
        {
            if (subData.itemId == _data.firstCharge[0].itemId)
            {
                subData.fistCharge = _data.firstCharge[0].fistCharge;
            }
        }
    }

    public void UpdateVipPackageInfo(int _num)
    {
        m_VipPackageInfo = _num;
    }

    public void UpdateMonthCardDailyGet(S2C_MonthCardInfo _data)
    {
        m_DailyMonthCardGet = _data;
    }

    public void UpdateActivityInfo(PackgeGiftData _data)
    {
        // Replaces the stored entry that has the same mallId with the new object. An unmatched
        // mallId is not added.
        for (int i = 0; i < m_packgeInfo.mallInfos.Count; i++)
        {
            if (m_packgeInfo.mallInfos[i].mallId == _data.mallId)
            {
                m_packgeInfo.mallInfos[i] = _data;
            }
        }

        if (UIManager.isContian<MainSceneTopUI>()
           && UIManager.GetUI<MainSceneTopUI>().IsInThisView)
        {
            UIManager.GetUI<MainSceneTopUI>().UpdateGiftCount(PackgeInfoCanBuy.Count);
        }
    }

    public void UpdateBattleStar(BattleSceneStar _data)
    {
        // Keeps the best star count per scene. The first result creates the list, and a new scene
        // is appended. A known scene's stars only rise: with 2 stored, an incoming 1 keeps 2 and
        // an incoming 3 sets 3.
        if (m_playerInfoData.starGet == null)
        {
            m_playerInfoData.starGet = new List<BattleSceneStar>();
            PlayerInfoData.starGet.Add(_data);
            return;
        }
        for (int i = 0; i < m_playerInfoData.starGet.Count; i++)
        {
            if (m_playerInfoData.starGet[i].sceneId == _data.sceneId)
            {
                if (m_playerInfoData.starGet[i].star < _data.star)
                {
                    m_playerInfoData.starGet[i].star = _data.star;
                }
                return;
            }
        }
        PlayerInfoData.starGet.Add(_data);
    }

    public void UpdateStarRewardGet(int _count)
    {
        m_playerInfoData.starRewardGet = _count;
    }

    #endregion

    #region   Get some static Data

    /// <summary>
    /// Searches the bag by slot id and returns null when no slot matches, so callers must check for
    /// null.
    /// </summary>
    public S2C_RoleBagData GetRole(int _id)
    {
        for (int i = 0; i < RoleBack.rolesBack.Length; i++)
        {
            if (RoleBack.rolesBack[i].id == _id)
            {
                return RoleBack.rolesBack[i];
            }
        }

        return null;
    }

    public bool ReturnIsGet(int _roleId)
    {
        foreach (S2C_RoleBagData data in RoleBack.rolesBack)
        {
            // Compares roleId / 100 with integer division, so 10301 and 10302 both give 103 and
            // count as the same role. Slots with id 0 are ignored.
            if (data.roleId/100 == _roleId/100 && data.id !=0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the number on the first entry for that item, or 0 when the item is not in the bag.
    /// </summary>
    public int GetItemCount(int _itemId)
    {
        for (int i = 0; i < ItemBack.itemBack.Count; i++)
        {
            if (_itemId == ItemBack.itemBack[i].itemId)
            {
                return ItemBack.itemBack[i].number;
            }
        }
        return 0;
    }

    #endregion


    #region ItemChange

    /// <summary>
    /// Adds a signed delta to every entry with that id. Reaching exactly 0 calls RemoveItem, while
    /// counts that go below 0 are kept as they are.
    /// </summary>
    public void ItemCountChange(int _itemId, int _del)
    {
        for (int i = 0; i < ItemBack.itemBack.Count; i++)
        {
            if (_itemId == ItemBack.itemBack[i].itemId)
            {
                ItemBack.itemBack[i].number += _del;
                if (ItemBack.itemBack[i].number == 0)
                {
                    RemoveItem(_itemId);
                }
            }
        }
    }

    void RemoveItem(int _itemId)
    {

    }

    #endregion

    #region MallInfo

    /// <summary>
    /// Builds the title from descriptionId01 of the static mall entry and returns an empty string
    /// when that id is 0.
    /// </summary>
    public string ReturnMallTitle(int _id)
    {
        string tmpLabel = string.Empty;

        StaticMallData tmpData = CoreStaticDataManager.instance.GetMallInfoByID(_id);
        if (tmpData.descriptionId01 != 0)
            tmpLabel += CoreStaticDataManager.instance.GetDescriptionByID(tmpData.descriptionId01).description;

        return tmpLabel;
    }

    /// <summary>
    /// Builds the body text from descriptionId02 in the same way, returning an empty string when
    /// that id is 0.
    /// </summary>
    public string ReturnMallDescriptiong(int _id)
    {
        string tmpLabel = string.Empty;

        StaticMallData tmpData = CoreStaticDataManager.instance.GetMallInfoByID(_id);

        if (tmpData.descriptionId02 != 0)
            tmpLabel += CoreStaticDataManager.instance.GetDescriptionByID(tmpData.descriptionId02).description;

        return tmpLabel;
    }


    #endregion

}
