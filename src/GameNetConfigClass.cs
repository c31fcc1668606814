/*
 * Defines the request and response messages exchanged with the game server, plus client-side
 * wrappers that turn server data into display values. Each C2S class derives from C2SMessageBase
 * and overrides GetUrl to return its endpoint path, and its public fields are the request payload.
 * S2C classes are plain containers whose public fields hold response data. RoleData, SignInData,
 * VipInfoData and UIIconData combine those responses with static tables from
 * CoreStaticDataManager. From them they derive stats, combat power, labels and icon resource names
 * for the UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
///  击杀敌人获得
/// </summary>
public class S2C_FinalScore
{
    public int score;//积分
    public int coin;//获得金币
    public int energyCan;//动态 现有的能量瓶
    public List<int> itemBack;//道具列表
}

/// <summary>
/// Wraps a list of reward cards, where each card is a type, id and amount triple.
/// </summary>
public class S2C_Cards
{
    public List<S2C_RewardCard> cards;
}

public class S2C_RewardCard
{
    public int rewardType;
    public int rewardId;
    public int rewardAmount;

    /// <summary>
    /// Arguments are copied in order: type into rewardType, id into rewardId, count into
    /// rewardAmount.
    /// </summary>
    public S2C_RewardCard(int _tyoe, int _id, int _count)
    {
        this.rewardType = _tyoe;
        this.rewardId = _id;
        this.rewardAmount = _count;
    }

    /// <summary>
    /// Lets a card be created without arguments and filled field by field.
    /// </summary>
    public S2C_RewardCard() { }
}

/// <summary>
/// 三星关卡第一次获得 ID
/// </summary>
public class S2C_FirstThreeStar
{
    public int id;//关卡ID
}

public class C2S_ItemSell : C2SMessageBase
{
    public int itemName;//道具id
    public int number;//道具数量

    public C2S_ItemSell(int _id, int _count)
    {
        this.itemName = _id;
        this.number = _count;
    }

    /// <summary>
    /// Returns the endpoint path for this request; each request class in this document follows the
    /// same override pattern with its own path.
    /// </summary>
    public override string GetUrl()
    {
        return "test1/sellItem";
    }
}

/// <summary>
/// One inventory entry, pairing a static item id with a count; it is the element type for both
/// S2C_BagpackUpdate (array) and S2C_ItemBack (list).
/// </summary>
public class S2C_ItempackInfo
{
    public int itemId;//道具id 静态数据
    public int number;//道具数量
}

public class S2C_BagpackUpdate
{
    public S2C_ItempackInfo[] itemBack;//有更新的信息
}

/// <summary>
/// Request whose payload is the two string fields set by the constructor.
/// </summary>
public class C2S_LoginInfo : C2SMessageBase
{
    public string username;//用户名
    public string password;//用户密码

    public C2S_LoginInfo(string _username, string _password)
    {
        this.username = _username;
        this.password = _password;
    }

    public override string GetUrl()
    {
        return "player/login";
    }
}

/// <summary>
/// Request carrying only the nickname string.
/// </summary>
public class C2S_CraetNickName : C2SMessageBase
{
    public string nickName;
    public C2S_CraetNickName(string _nickName)
    {
        this.nickName = _nickName;
    }
    public override string GetUrl()
    {
        return "player/updateNickName";
    }
}

/// <summary>
/// 玩家错误存储类
/// </summary>
public class S2C_ErrorInfo
{
    public int errorCode;//错误码
}

/// <summary>
/// Pairs a stage id with a star count; S2C_PlayerInfoData.starGet holds a list of these.
/// </summary>
public class BattleSceneStar
{
    /// <summary>
    /// 关卡id
    /// </summary>
    public int sceneId;
    /// <summary>
    /// 星数
    /// </summary>
    public int star;
}

/// <summary>
/// 玩家信息实体 .net info
/// </summary>
public class S2C_PlayerInfoData
{
    public int coins;//金币数量
    public int energyCan;//能量瓶数量
    public int udid;//动态id
    public int money;//钻石
    public string name;//名字
    public string nickName;//昵称
    /// <summary>
    /// Held as a string, not a number, so any time arithmetic needs a parse first.
    /// </summary>
    public string outTime;// 离线时间戳
    public int power;//当前体力值
    public int maxPower;//体力最大上限
    public int vipLevel;//VIP等级
    public string token;//token
    /// <summary>
    /// An int flag rather than a bool.
    /// </summary>
    public int firstLogin;//首次登陆
    public int rookie;//新手引导阶段进度
    /// <summary>
    /// 已经通关了的星段奖励领取信息
    /// </summary>
    public List<BattleSceneStar> starGet;
    /// <summary>
    /// 一星关卡观看广告后领取次数
    /// </summary>
    public int starRewardGet;
    /// <summary>
    /// 领取时间倒计时
    /// </summary>
    public int countDown;
}

public class S2C_ItemBack
{
    public List<S2C_ItempackInfo> itemBack;
}

public class S2C_RoleBack
{
    public S2C_RoleBagData[] rolesBack;
}

/// <summary>
/// 玩家简易数据
/// </summary>
public class S2C_PlayerSimpleInfo
{
    public int energyCan = -1;//能量瓶 > 0 有更新
    public int coins = -1;
    public int money = -1;
    public int power = -1;
    public int maxPower = -1;
    public int vipLevel = -1;
    public int countDown = -1;
}

/// <summary>
/// 购买道具或礼包
/// </summary>
public class C2S_BuyItem : C2SMessageBase
{
    public int id;

    public C2S_BuyItem(int _itemId)
    {
        this.id = _itemId;
    }

    public override string GetUrl()
    {
        return "mall/buy";
    }
}

/// <summary> 真正充值
/// 购买道具或礼包
/// </summary>
public class C2S_Recharge : C2SMessageBase
{
    public int id;

    public C2S_Recharge(int _id)
    {
        this.id = _id;
    }

    public override string GetUrl()
    {
        return "mall/charge";
    }
}

/// <summary>
/// 购买buff
/// </summary>
public class C2S_BuyBuff : C2SMessageBase
{
    public int id;

    public C2S_BuyBuff(int _id)
    {
        this.id = _id;
    }

    public override string GetUrl()
    {
        return "buff/buyBuff";
    }
}

#region 购买随机buff C#==>>Json
/// <summary>
/// 师门盲盒  小江湖
/// </summary>
public class C2S_BuyRandomBuf : C2SMessageBase
{
    public int id;//随机到的buff id 从获得的随机buff id 给 Server发送 随机到的id

    public C2S_BuyRandomBuf(int _id)
    {
        this.id = _id;
    }

    public override string GetUrl()
    {
        return "buff/buyRandom";
    }
}
#endregion

#region 购买月卡 
public class C2S_BuyMonthCard : C2SMessageBase
{
    /// <summary>
    /// 110001为首次购买月卡 110002为续费月卡
    /// </summary>
    public int id;//购买月卡类型

    public C2S_BuyMonthCard(int _id)
    {
        this.id = _id;
    }

    public override string GetUrl()
    {
        return "mall/buyMonthCard";
    }
}
#endregion

#region 购买月卡信息 C#<<==Json
public class S2C_PackgeGiftInfo
{
    public List<PackgeGiftData> mallInfos;
}

public class PackgeGiftData
{
    public int mallId;//购买过的标识，如果对应商品在Static表中canBuyTimes>1，那就可以无限买，否则只需处理第一次的数据。
    public int mallData;//mallid为0的时候标识vip增加购买，mallid=100004标识月卡增加购买。
}
/// <summary>
/// 请求月卡信息
/// </summary>
public class C2S_GetMonthCardInfo : C2SMessageBase
{
    #region 抽象方法
    public override string GetUrl()
    {
        return "month/getMonthCardInfo";
    }

    #endregion

    public C2S_GetMonthCardInfo() { }
}
#endregion

/// <summary>
/// Single-id purchase request, like C2S_BuyItem and C2S_Recharge, sent to its own path.
/// </summary>
public class C2S_BuyGiftRMB : C2SMessageBase
{
    public int id;

    public C2S_BuyGiftRMB(int _id)
    {
        this.id = _id;
    }

    public override string GetUrl()
    {
        return "mall/buyByRMB";
    }
}

#region 活动类

#region 免费领取能量瓶
/// <summary>
/// 能量瓶活动
/// </summary>
public class C2S_GetPowerAC : C2SMessageBase
{
    public override string GetUrl()
    {
        return "rewardAction/getPowerInfo";
    }
}
/// <summary>
/// 每周能量瓶领取奖励
/// </summary>
public class C2S_GetPowerReward : C2SMessageBase
{
    public int id;
    public C2S_GetPowerReward(int _id)
    {
        this.id = _id;
    }

    public override string GetUrl()
    {
        return "rewardAction/getPowerReward";
    }
}

#endregion

#region 钻石消耗活动
/// <summary>
/// 钻石消耗活动
/// </summary>
public class C2S_GetRMBAC : C2SMessageBase
{
    public override string GetUrl()
    {
        return "rewardAction/getRMBInfo";
    }
}
/// <summary>
/// 领取钻石消耗活动
/// </summary>
public class C2S_GetRMBACReward : C2SMessageBase
{
    public int id;
    public C2S_GetRMBACReward(int _id)
    {
        this.id = _id;
    }

    public override string GetUrl()
    {
        return "rewardAction/getRMBSpendReward";
    }
}

#endregion

#region 能量瓶消耗活动
/// <summary>
/// 能量消耗活动
/// </summary>
public class C2S_GetECAC : C2SMessageBase
{
    public override string GetUrl()
    {
        return "rewardAction/getECInfo";
    }
}
/// <summary>
/// 消耗能量奖励
/// </summary>
public class C2S_GetECACReward : C2SMessageBase
{
    public int id;
    public C2S_GetECACReward(int _id)
    {
        this.id = _id;
    }
    public override string GetUrl()
    {
        return "rewardAction/getECSpendReward";
    }
}
#endregion
#endregion

#region 小江湖购买 C#==>>Json

/// <summary>
/// One buff entry, pairing a buff id with a count.
/// </summary>
public class BuffInfo
{
    public int buffId;//buff id
    public int number;//buff数量
}

public class S2C_BuffLst
{
    public List<BuffInfo> buffs;

    public S2C_BuffLst() { }
    /// <summary>
    /// Stores the passed list reference itself, so later changes to that list show through buffs.
    /// </summary>
    public S2C_BuffLst(List<BuffInfo> _data)
    {
        this.buffs = _data;
    }
}

public class S2C_Mall
{
    public List<S2C_MallItem> mall;
}

/// <summary>
/// One shop entry; itemType and priceType are small integer codes, listed in the field comments.
/// </summary>
public class S2C_MallItem
{
    public int id;//商品Id
    public int itemType;//商品道具类型 0:道具   1:buff   2:礼包    3:月卡
    public int priceType;//商品价格类型 0:RMB   1:metal 金币    2:gem 能量瓶    3:back 绿钻石
    public int price;//商品价格 
    public S2C_ItemInfo[] items;//如果是礼包则有道具列表，否则为null。
}

public class S2C_ItemInfo
{
    public int itemId;//道具id静态数据
    public int number;//道具数量
}
#endregion

#region 首次充值

/// <summary>
/// Holds the first-recharge entries, one per item id.
/// </summary>
public class S2C_FirstRecharge
{
    public FirstRechargeData[] firstCharge;
}

public class FirstRechargeData
{
    public int itemId;//首冲ItemId 对应静态表ItemId 
    public int fistCharge;//领取礼包的次数，如果为1则说明领过，小于1则应该显示可以领取。
}
#endregion 

#region 月卡信息

public class S2C_MonthCardInfo
{
    public int result;//0代表未购买过月卡，1代表未领取，其他数据代表领取剩余天数。
    public int leftReward;//是否可以领奖。1代表启动，不可领取过。0代表启动，可领取。
    public int leftDay;//今天领取奖励剩余天数。-1代表已经领取，8代表领取了但没购买。
}
#endregion 

#region 排行榜 
/// <summary>
/// Holds the leaderboard rows; S2C_PlayerRankInfo carries the player's own scores and rank
/// separately.
/// </summary>
public class S2C_RankInfo
{
    public RankInfoData[] rankList;
}

public class S2C_PlayerRankInfo
{
    public int score;//积分
    public int scoreWeek;//积分
    public int lastRank;//排名
}

/// <summary>
/// Declares no fields; the request is identified by its path.
/// </summary>
public class C2S_RankInfo : C2SMessageBase
{
    public override string GetUrl()
    {
        return "rank/showRank";
    }
}

public class RankInfoData
{
    public int id;
    public string nickName;
    public int score;
}
#endregion 

#region 角色升级 各种升级
/// <summary>
/// 角色升级
/// </summary>
public class C2S_RoleLevelUp : C2SMessageBase
{
    public int id;

    public C2S_RoleLevelUp(int _Id)
    {
        this.id = _Id;
    }

    public override string GetUrl()
    {
        return "test/levelUp";
    }
}

public class C2S_RoleStarUp : C2SMessageBase
{
    public int id;//角色ID

    public C2S_RoleStarUp(int _id)
    {
        this.id = _id;
    }

    public override string GetUrl()
    {
        return "test/starUp";
    }
}

#endregion

#region 招募到 购买角色
/// <summary>
/// 角色招募==>购买
/// </summary>
public class C2S_RoleBuy : C2SMessageBase
{
    public int id;

    public C2S_RoleBuy(int _id)
    {
        this.id = _id;
    }

    public override string GetUrl()
    {
        return "rolestore/recruit";
    }
}
/// <summary>
/// 一键升级
/// </summary>
public class C2S_RoleAllLevel : C2SMessageBase
{
    public int id;

    public C2S_RoleAllLevel(int _id)
    {
        this.id = _id;
    }

    public override string GetUrl()
    {
        return "test/levelAll";
    }
}
#endregion

#region 角色同步更新 招募、升级、升星

/// <summary>
/// 更新Role刷新的数据 招募或者是升级、升星后 把数据返回下来
/// </summary>
public class S2C_RoleUpdate
{
    public int roleId;//角色静态ID

    public bool delete;//删除标识-角色招募已满角色，如果没有招满则为false 升级升星也都为 false

    public int id;//角色动态ID
}

/// <summary>
/// 招募界面请求刷新数据刷新使用了此类
/// </summary>
public class S2C_RoleUpdateById
{
    public int id;//角色动态ID
    public int roleid;//角色静态ID 如果是滴座，则使用此ID的静态信息进行展示。
}

/// <summary>
/// 角色数据
/// </summary>
public class S2C_RoleBagData
{
    public int level;//角色等级
    public int roleId;//角色静态ID
    public int id;//角色动态ID
    public int star;//角色星星
    public S2C_RoleStore roleStore;//角色信息
}

/// <summary>
/// 和  RoleData 对应
/// </summary>
public class S2C_RoleStore
{
    public int id;//角色ID
    public int roleId;//角色静态ID
    public int priceType1;//价格类型1  1:金币    2:钻石
    public int price1;//价格类型1价格
    public int priceType2;//价格类型如果有就要出2 价格类型
    public int price2;//价格数量2
    /// <summary>
    /// 前置任务
    /// </summary>
    public int preTaskId1;
    public int preTaskId2;
    public int preTaskId3;
}
#endregion

#region 慢慢集合 招募页面
/// <summary>
/// Result of a recruit request; resultCode values are listed in the field comment.
/// </summary>
public class S2C_RoleRecruit
{
    public int resultCode;//0代表招募成功，1代表金额不足，2代表任务id不满足。
    public int id;//招募的角色id
}
#endregion

/// <summary>
/// Merges a server role entry with the static role table. Stats that depend on level (Atk, HP,
/// fightForce and the next-level and next-star values) are recomputed on every read rather than
/// stored.
/// </summary>
public class RoleData
{
    public int id;
    public int roleId;
    public string name;//角色名字
    public string detail;//角色说明
    public int level;
    public int star;
    public string skillName;
    public string skillIconName;//技能Icon
    public string inGameSkillIcon;
    public string skillDescription;
    public string roleIcon;//角色icon 人物头像
    public string Description01;//备注
    public string Description02;//备注
    public int maxAtk;//满级时攻击力
    public int maxHP;//满级血量
    public ePriceType priceType;
    public int price;
    public int maxFightForce;
    public bool isGet;
    public string UnlockConditionLabel;//解锁角色的条件；
    public StaticRoleData staticData;

    /// <summary>
    /// Readonly and assigned only by the bag-data constructor; the static-id constructor leaves it
    /// null.
    /// </summary>
    public readonly S2C_RoleStore _roleStore;
    private S2C_RoleBagData roleData;
    /// <summary>
    /// Read through GetAtk with the current level and star, so changing level or star changes the
    /// result on the next read.
    /// </summary>
    public int Atk { get { return GetAtk(this.level); } }
    public int HP { get { return GetHP(this.level); } }
    public int fightForce { get { return GetFightForce(); } }
    public int nextLevelFightForce { get { return GetNextLevelFF(); } }
    public int nextFightForce { get { return GetNextStarFightForce(); } }
    /// <summary>
    /// 构建角色数据信息
    /// </summary>
    /// <param name="_data"></param>
    public RoleData(S2C_RoleBagData _data)
    {
        this.roleData = _data;
        this._roleStore = _data.roleStore;
        this.id = _data.id;
        this.roleId = _data.roleId;
        this.level = _data.level;

        // Every later field in this constructor is derived from this static record.
        this.staticData = CoreStaticDataManager.instance.GetRoleByID(this.roleId);
        this.name = this.staticData.name;
        this.detail = this.staticData.description;
        this.star = this.staticData.star;
        this.maxAtk = GetMaxAtk();
        this.maxHP = GetMaxHP();
        // The raw integer priceType1 is cast to ePriceType; the price shown comes only from the
        // first price pair.
        this.priceType = (ePriceType)_data.roleStore.priceType1;
        this.price = _data.roleStore.price1;
        this.isGet = ReturnIsGet(_data);
        this.UnlockConditionLabel = ReturnUnlockCondition(this._roleStore);
        this.skillIconName = ReturnIconName();
        this.skillDescription = ReturnSkillDescription();
        this.inGameSkillIcon = RuturnInGameSkillIcon();
        this.roleIcon = ReturnRoleIcon();
        this.skillName = RetunSkillName();
        // Must run after maxAtk and maxHP are assigned, since GetMaxFightForce reads both.
        this.maxFightForce = GetMaxFightForce();
        this.Description01 = ReturnDescription(this.staticData.descriptionId01);
        this.Description02 = ReturnDescription(this.staticData.descriptionId02);
    }
    /// <summary>
    /// 创建表格的时候调用的 角色信息 创建角色的时候获取。
    /// </summary>
    /// <param name="_roleId"></param>
    public RoleData(int _roleId)
    {
        this.staticData = CoreStaticDataManager.instance.GetRoleByID(_roleId);
        this.star = staticData.star;
        if (CoreDataManager.SelectedRoleData == null)
        {
            this.level = 99;
        }
        else
        {
            this.level = CoreDataManager.SelectedRoleData.level;
        }
        this.roleId = _roleId;
        this.name = staticData.name;
    }
    #region 自计算
    /// <summary>
    /// 获取指定等级的Atk
    /// </summary>
    /// <param name="_lv"></param>
    /// <returns></returns>
    private int GetAtk(int _lv)
    {
        int star_lv = _lv % 20;
        if (star == 1 && star_lv != 0)
        {
            star_lv --;
        }
        // The _lv > 0 test keeps level 0 out of the cap branch.
        if (_lv > 0 && _lv / 20 >= star)
        {
            if (star > 1)
            {
                star_lv = 20;
            }
            else
            {
                star_lv = 19;
            }
        }
        // Result is base attack plus the computed number of growth steps.
        return this.staticData.basicAtk + star_lv * this.staticData.AtkGrowth;
    }
    /// <summary>
    /// 获取指定等级的HP
    /// </summary>
    /// <param name="_lv"></param>
    /// <returns></returns>
    private int GetHP(int _lv)
    {
        int star_lv = _lv % 20;
        if (star == 1 && star_lv != 0)
        {
            star_lv -= 1;
        }
        if (_lv / 20 >= star)
        {
            if (star > 1)
            {
                star_lv = 20;
            }
            else
            {
                star_lv = 19;
            }
        }
        return this.staticData.basicHP + star_lv * this.staticData.HPGrowth;
    }

    /// <summary>
    /// 获取角色满级 HP
    /// </summary>
    /// <returns></returns>
    private int GetMaxHP()
    {
        StaticRoleData _roleData = this.staticData;
        int maxHp = 0;
        for (int i = this.star; i <= 5; i++)
        {
            if (i == 5)
            {
                maxHp = _roleData.basicHP + 19 * _roleData.HPGrowth;
                break;
            }
            else
            {
                _roleData = CoreStaticDataManager.instance.GetRoleByID(_roleData.nextStar_RoleId);
            }
        }
        return maxHp;
    }

    /// <summary>
    /// 获取角色满级 Atk
    /// </summary>
    /// <returns></returns>
    private int GetMaxAtk()
    {
        StaticRoleData _roleData = this.staticData;
        int maxAtk = 0;
        for (int i = this.star; i <= 5; i++)
        {
            if (i == 5)
            {
                maxAtk = _roleData.basicAtk + 19 * _roleData.AtkGrowth;
                break;
            }
            else
            {
                _roleData = CoreStaticDataManager.instance.GetRoleByID(_roleData.nextStar_RoleId);
            }
        }
        return maxAtk;
    }

    /// <summary>
    /// 获取当前角色的战力
    /// </summary>
    /// <returns></returns>
    private int GetFightForce()
    {
        return (int)(HP * 0.5) + (int)(Atk * 1.5);
    }

    /// <summary>
    /// 获取下一次升星战力
    /// </summary>
    /// <returns></returns>
    private int GetNextStarFightForce()
    {
        if (star == 5)
        {
            return maxFightForce;
        }
        StaticRoleData _roleData = CoreStaticDataManager.instance.GetRoleByID(staticData.nextStar_RoleId);
        return (int)(_roleData.basicHP * 0.5) + (int)(_roleData.basicAtk * 1.5);
    }

    /// <summary>
    /// 获取下一等级战力
    /// </summary>
    /// <returns></returns>
    private int GetNextLevelFF()
    {
        if (level == 99)
        {
            return maxFightForce;
        }
        return (int)((HP + staticData.HPGrowth) * 0.5) + (int)((Atk + staticData.AtkGrowth) * 1.5);
    }

    /// <summary>
    /// 获取角色满级战力
    /// </summary>
    /// <returns></returns>
    private int GetMaxFightForce()
    {
        return (int)(maxHP * 0.5) + (int)(maxAtk * 1.5);
    }
    #endregion

    /// <summary>
    /// 根据角色信息判断当前角色是否已解锁，动态id不为0则为已解锁
    /// </summary>
    /// <param name="_data"></param>
    /// <returns></returns>
    private bool ReturnIsGet(S2C_RoleBagData _data)
    {
        if (_data.id == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Lable里是没有解锁的条件信息
    /// </summary>
    private string ReturnUnlockCondition(S2C_RoleStore _data)
    {
        if (_data == null)
        {
            return string.Empty;
        }
        string _label = string.Empty;
        if (_data.preTaskId1 != 0)
        {
            _label += CoreStaticDataManager.instance.m_dicStaticRecruitCondition[_data.preTaskId1].description; 
        }
        if (_data.preTaskId2 != 0)
        {
            _label += "\n" + CoreStaticDataManager.instance.m_dicStaticRecruitCondition[_data.preTaskId2].description;
        }
        if (_data.preTaskId3 != 0)
        {
            _label += "\n" + CoreStaticDataManager.instance.m_dicStaticRecruitCondition[_data.preTaskId3].description;
        }
        return _label;
    }

    /// <summary>
    /// 返回icon名字
    /// </summary>
    /// <returns></returns>
    private string ReturnIconName()
    {
        string _iconName = "img_common_frame_03";
        if (staticData.activeSkill != 0 && CoreStaticDataManager.instance.GetResourceById(CoreStaticDataManager.instance.GetSkillInfoByID(this.staticData.activeSkill).n_skillIcon).str_ResourceName != null)
        {
            _iconName = CoreStaticDataManager.instance.GetResourceById(CoreStaticDataManager.instance.GetSkillInfoByID(this.staticData.activeSkill).n_skillIcon).str_ResourceName;
        }
        return _iconName;
    }

    /// <summary>
    /// 获取技能的本地化内容
    /// </summary>
    /// <returns></returns>
    private string ReturnSkillDescription()
    {
        string _skillDescription = "技能描述不存在，技能id ： " + staticData.activeSkill;
        if (staticData.activeSkill != 0 && CoreStaticDataManager.instance.GetSkillInfoByID(this.staticData.activeSkill) != null)
        {
            _skillDescription = CoreStaticDataManager.instance.GetSkillInfoByID(this.staticData.activeSkill).str_skillIntroduce;
        }
        return _skillDescription;
    }

    /// <summary>
    /// 获取游戏里的使用的技能icon
    /// </summary>
    /// <returns></returns>
    private string RuturnInGameSkillIcon()
    {
        string _inGameSkillIcon = string.Empty;
        if (staticData.activeSkill != 0 && CoreStaticDataManager.instance.GetResourceById(CoreStaticDataManager.instance.GetSkillInfoByID(this.staticData.activeSkill).Lv4_skillid).str_ResourceName != null)
        {
            _inGameSkillIcon = CoreStaticDataManager.instance.GetResourceById(CoreStaticDataManager.instance.GetSkillInfoByID(this.staticData.activeSkill).Lv4_skillid).str_ResourceName;
        }
        return _inGameSkillIcon;
    }

    /// <summary>
    /// 获取角色的Icon信息
    /// </summary>
    /// <returns></returns>
    private string ReturnRoleIcon()
    {
        string _roleIcon = string.Empty;
        if (staticData.iconId != 0 && CoreStaticDataManager.instance.GetResourceById(staticData.iconId).str_ResourceName != null)
        {
            _roleIcon = CoreStaticDataManager.instance.GetResourceById(staticData.iconId).str_ResourceName;
        }
        return _roleIcon;
    }

    /// <summary>
    /// 获取技能名字
    /// </summary>
    /// <returns></returns>
    private string RetunSkillName()
    {
        string _skillName = "技能名称，技能id ： " + staticData.activeSkill;
        if (staticData.activeSkill != 0 && CoreStaticDataManager.instance.GetSkillInfoByID(this.staticData.activeSkill) != null)
        {
            _skillName = CoreStaticDataManager.instance.GetSkillInfoByID(this.staticData.activeSkill).str_skillName; 
        }
        return _skillName;
    }

    /// <summary>
    /// 获取注解的描述文本
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    private string ReturnDescription(int _id)
    {
        string _description = "读取不到描述，id：" + _id;
        if (_id != 0)
        {
            _description = CoreStaticDataManager.instance.GetDescriptionByID(_id).description;
        }
        return _description;
    }
}

#region 签到信息 签到
/// <summary>
/// Weekly sign-in state; round selects which week's static rewards SignInData shows.
/// </summary>
public class S2C_SignData
{
    public int totalSign;//当周已累计签到次数
    public int signed;//当日是否已签(0:未签  1:已签)
    public int maxSigned;//当周最大重签次数
    public int vipSingedTotal;//VIP领取次数
    public int vipSignAdd;//vip签到最大次数
    public int round;//当前第几周
}
/// <summary>
/// 请求今日累计签到次数内容
/// </summary>
public class C2S_SignInTotleDays : C2SMessageBase
{
    public override string GetUrl()
    {
        return "signin/returnSignInfo";
    }
}
/// <summary>
/// 签到
/// </summary>
public class C2S_SignIn : C2SMessageBase
{
    public override string GetUrl()
    {
        return "signin/signIn";
    }
}
/// <summary>
/// vip领取一次免费的补充签到
/// </summary>
public class C2S_SignInAdd : C2SMessageBase
{

    public override string GetUrl()
    {
        return "signin/signInAdd";
    }
}
/// <summary>
///  领取新手引导阶段礼包
/// </summary>
public class C2S_GuidanceIndex : C2SMessageBase
{
    public int rookie;
    public C2S_GuidanceIndex(int _index)
    {
        this.rookie = _index;
    }
    public override string GetUrl()
    {
        return "game/getRookiePackage";
    }
}

/// <summary>
/// Wraps an S2C_SignData. Its setters write through to that same object, so any other holder of the
/// object sees the changes.
/// </summary>
public class SignInData
{
    /// <summary>
    /// Gold is set to 1, so Cost through Npc take the values 2 to 5.
    /// </summary>
    public enum ItemType { Gold = 1, Cost, Dragon, Item, Npc }

    private readonly S2C_SignData signInData;
    public SignInData(S2C_SignData _data)
    {
        this.signInData = _data;
    }

    /// <summary>
    /// 已经累计签到的次数
    /// </summary>
    public int HaveSignInDays
    {
        get
        {
            return signInData.totalSign;
        }
        set
        {
            signInData.totalSign = value;
        }
    }

    /// <summary>
    /// 已经签到
    /// </summary>
    public bool IsSigned
    {
        get
        {
            // Only the value 1 counts as signed; 0 or any other value returns false.
            if (signInData.signed == 1)
                return true;
            return false;
        }
    }

    /// <summary>
    /// 已近领取了vip补充次数
    /// </summary>
    public int VipSignTimes
    {
        get
        {
            return signInData.vipSingedTotal;
        }
        set
        {
            signInData.vipSingedTotal = value;
        }
    }

    /// <summary>
    /// 已经领取次数
    /// </summary>
    public int MaxSignTimes
    {
        get
        {
            return signInData.maxSigned;
        }
        set
        {
            signInData.maxSigned = value;
        }
    }
    /// <summary>
    /// vip领取补充次数
    /// </summary>
    public int MaxVipSignAdd
    {
        get
        {
            return signInData.vipSignAdd;
        }
        set
        {
            signInData.vipSignAdd = value;
        }
    }
    /// <summary>
    /// 当前周的静态签到数据
    /// </summary>
    public List<StaticSignInData> StaticNpcDataLst
    {
        // Builds a fresh list on every read via GetStaticData.
        get
        {
            return GetStaticData();
        }
    }

    /// <summary>
    /// Copies the week's entries into a new list, so callers can modify the result without changing
    /// the static table's list. The week key comes from CoreDataManager.SignData.round.
    /// </summary>
    private List<StaticSignInData> GetStaticData()
    {
        List<StaticSignInData> _staticList = new List<StaticSignInData>();
        List<StaticSignInData> _signList = CoreStaticDataManager.instance.m_dicStaticSignInData[CoreDataManager.SignData.round];
        for (int i = 0; i < _signList.Count; i++)
        {
            _staticList.Add(_signList[i]);
        }
        return _staticList;
    }
}
#endregion

#region 获取每日任务

/// <summary>
/// 每日领取任务类
/// </summary>
public class C2S_GetReward : C2SMessageBase
{
    public int taskId;//要领取的任务的Id
    public C2S_GetReward(int _taskId)
    {
        this.taskId = _taskId;
    }
    public override string GetUrl()
    {
        return "task/get";
    }
}

public class S2C_TaskInfo
{
    public List<S2C_TaskInfoMessage> taskInfos;
}

public class S2C_TaskInfoMessage
{
    public int taskId;//任务ID
    public float progress;//进度
    public float targetProgress;//任务所需达成的进度
}

public class S2C_TaskResult
{
    public bool success;//是否请求成功
    public int taskId;//确认领取成功的任务ID
}
#endregion

#region Vip信息
/// <summary>
/// Holds the VIP tier rows; each row becomes a VipInfoData for display.
/// </summary>
public class S2C_VipInfo
{
    public List<Vipinfo> vipinfos;
}

public class S2C_VipResult
{
    /// <summary>
    /// resultCode 0 means success and 1 means conditions were not met, per the field comment.
    /// </summary>
    public int resultCode;//0购买成功1不满足条件
    public int level;//vip等级
}
#endregion
#region Vip礼包
/// <summary>
/// 检查该等级下是否买过礼包
/// </summary>
public class S2C_VipPackage
{
    public int resultVIP;//0:领过 1没领过
}

public class C2S_VipGet : C2SMessageBase
{
    public int level;

    public C2S_VipGet(int _lv)
    {
        this.level = _lv;
    }

    public override string GetUrl()
    {
        return "vip/get";
    }
}
#endregion

#region Vip信息

/// <summary>
/// One VIP tier row; zero in a role, material or bonus field means that entry is absent.
/// </summary>
public class Vipinfo
{
    public int level;//vip等级
    public int experience;//升到下级所需经验
    public int powerLimitAdd;//能量上限增值
    public int reliveCost;//复活花费
    public int pointsPercent;//无尽积分加成
    public int goldPercent;//无尽金币加成
    public int roleId;//礼包道具角色
    public int energyBottle;//礼包道具能量上限
    public int gold;//礼包道具金币
    public int materialId1;//礼包角色1id
    public int materialNum1;//礼包角色1数量
    public int materialId2;//礼包角色2id
    public int materialNum2;//礼包角色2数量
    public int materialId3;//礼包角色3id
    public int materialNum3;//礼包角色3数量
}

/// <summary>
/// Builds the privilege label and the reward icon dictionary once, in the constructor, from a
/// single VIP tier.
/// </summary>
public class VipInfoData
{
    public Dictionary<int, UIIconData> rolesAndItemDic = new Dictionary<int, UIIconData>();
    /// <summary>
    /// 当前VIP等级描述
    /// </summary>
    public string privilegeLabel;
    public Vipinfo vipInfo;
    public VipInfoData(Vipinfo _data)
    {
        this.vipInfo = _data;
        this.privilegeLabel = ReturnPrivilegeLabel(vipInfo);
        // Replaces the dictionary created by the field initializer.
        this.rolesAndItemDic = ReturnRolesAndItems(vipInfo);
    }
    /// <summary>
    /// 根据vipInfo 内容返回VipLabel内容
    /// </summary>
    private string ReturnPrivilegeLabel(Vipinfo _data)
    {
        // Skips every field that is 0. Percent fields are divided by 100 using integer division,
        // so pointsPercent 1550 shows as 15%. Each line ends with a newline except the third
        // material line.
        string _label = string.Empty;
        //体力上限提升
        _label += _data.powerLimitAdd == 0 ? string.Empty : "体力上限增加" + _data.powerLimitAdd + "\n";
        //无尽模式加积分
        _label += _data.pointsPercent == 0 ? string.Empty : "无尽模式首胜增加积分" + _data.pointsPercent / 100 + "%" + "\n";
        //无尽模式加金币
        _label += _data.goldPercent == 0 ? string.Empty : "无尽模式首胜增加金币" + _data.goldPercent / 100 + "%" + "\n";
        //每日赠送免费角色
        _label += _data.roleId == 0 ? string.Empty : "赠送角色 : " + CoreStaticDataManager.instance.GetRoleByID(_data.roleId).name + "\n";
        //每日赠送的礼包
        _label += _data.energyBottle == 0 ? string.Empty : "礼包赠送能量瓶" + _data.energyBottle + "\n";
        _label += _data.gold == 0 ? string.Empty : "礼包赠送金币" + _data.gold + "\n";
        // Shows the material's name from the item table, then its count, then the measure word.
        _label += _data.materialId1 == 0 ? string.Empty : "礼包赠送" + CoreStaticDataManager.instance.GetItemByID(_data.materialId1).name + _data.materialNum1 + "个" + "\n";
        _label += _data.materialId2 == 0 ? string.Empty : "礼包赠送" + CoreStaticDataManager.instance.GetItemByID(_data.materialId2).name + _data.materialNum2 + "个" + "\n";
        _label += _data.materialId3 == 0 ? string.Empty : "礼包赠送" + CoreStaticDataManager.instance.GetItemByID(_data.materialId3).name + _data.materialNum3 + "个";
        return _label;
    }
    /// <summary>
    /// 返回每日赠送免费的角色 VIPicon
    /// </summary>
    private Dictionary<int, UIIconData> ReturnRolesAndItems(Vipinfo _data)
    {
        // Each key is the dictionary's count at insertion, so entries are numbered 0, 1, 2 in the
        // order role, gold, energy, then materials. Example: no role, gold 500 and materialId1 set
        // gives gold at key 0 and the material at key 1. Role and materials are tested with != 0;
        // gold and energy with > 0.
        Dictionary<int, UIIconData> _dic = new Dictionary<int, UIIconData>();
        if (_data.roleId != 0)
        {
            _dic.Add(_dic.Count, new UIIconData(_data.roleId, 1, eIconType.Role));
        }
        if (_data.gold > 0)
        {
            // For coins and energy cans, the amount is passed as both ID and count; IconName does
            // not use ID for those types.
            _dic.Add(_dic.Count, new UIIconData(_data.gold, _data.gold, eIconType.Coin));
        }
        if (_data.energyBottle > 0)
        {
            _dic.Add(_dic.Count, new UIIconData(_data.energyBottle, _data.energyBottle, eIconType.EnergyCan));
        }
        if (_data.materialId1 != 0)
        {
            _dic.Add(_dic.Count, new UIIconData(_data.materialId1, _data.materialNum1, eIconType.Item));
        }
        if (_data.materialId2 != 0)
        {
            _dic.Add(_dic.Count, new UIIconData(_data.materialId2, _data.materialNum2, eIconType.Item));
        }
        if (_data.materialId3 != 0)
        {
            _dic.Add(_dic.Count, new UIIconData(_data.materialId3, _data.materialNum3, eIconType.Item));
        }
        return _dic;
    }
}
#endregion
#region 添加一个UIitem 的 icon 类型
/// <summary>
/// Describes one icon slot by id, count and type; IconName resolves the sprite name from the type.
/// </summary>
public class UIIconData
{
    /// <summary>
    /// 当前显示物品的ID
    /// </summary>
    public int ID;
    /// <summary>
    /// 当前显示物品的数量
    /// </summary>
    public int count;
    /// <summary>
    /// 当前显示物品的类型
    /// </summary>
    public eIconType iconType;

    /// <summary>
    /// 当前显示物品的信息类型
    /// </summary>
    /// <param name="_icon">当前显示物品的ID</param>
    /// <param name="_count">当前显示物品的数量</param>
    /// <param name="_type">当前显示物品的类型</param>
    public UIIconData(int _icon, int _count, eIconType _type)
    {
        this.ID = _icon;
        this.count = _count;
        this.iconType = _type;
    }

    public UIIconData() { }

    /// <summary>
    /// 返回Icon名字的属性  只读属性
    /// </summary>
    public string IconName
    {
        set
        {
        }
        get
        {
            string _str = "img_common_frame03";
            switch (this.iconType)
            {
                case eIconType.Item:
                    // Item icons resolve in two steps: item table to iconID, then resource table
                    // to the resource name.
                    _str = CoreStaticDataManager.instance.GetResourceById(CoreStaticDataManager.instance.GetItemByID(this.ID).iconID).str_ResourceName;
                    break;
                case eIconType.Role:
                    _str = CoreStaticDataManager.instance.GetResourceById(CoreStaticDataManager.instance.GetRoleByID(this.ID).iconId).str_ResourceName;
                    break;
                case eIconType.Materials:
                    break;
                case eIconType.None:
                    break;
                case eIconType.Coin:
                    _str = "icon_common_gold";
                    break;
                case eIconType.EnergyCan:
                    _str = "icon_common_power";
                    break;
            }
            return _str;
        }
    }

    /// <summary>
    /// 商品面板中返回Icon名字的方法
    /// </summary>
    /// <param name="_id"></param>
    /// <param name="_mallType"></param>
    /// <returns></returns>
    public string IconSpriteName(int _id, eMallType _mallType)
    {
        string _name = "img_common_frame01";
        switch (_mallType)
        {
            case eMallType.Item:
                _name = CoreStaticDataManager.instance.GetResourceById(CoreStaticDataManager.instance.GetItemByID(_id).iconID).str_ResourceName;
                break;
            case eMallType.Coin:
                _name = "icon_common_gold";
                break;
            case eMallType.Power:
                _name = "icon_common_power";
                break;
            case eMallType.Energy:
                _name = "icon_common_strength";
                break;
        }
        return _name;
    }
}
#endregion
