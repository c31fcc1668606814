/*
 * Holds the numeric message type ids that MessageHandlerAttribute tags and that
 * MessageHandlerManager uses as dictionary keys to route server replies. The values are grouped by
 * feature rather than ordered, and each one is distinct, which the manager relies on because a
 * second handler for the same id is rejected with an error log.
 */
using UnityEngine;

/// <summary>
/// 消息类型统一管理
/// </summary>
public class CustomMessageType
{
    // 初始化
    public const ushort PLAYER_INIT_RESULTCODE = 1000;
    /// <summary>
    /// Each id is compared with the msgType field of a received message, so a value has to equal
    /// the number the server sends.
    /// </summary>
    public const ushort PLAYER_INIT_INFO = 1001;

    public const ushort PLAYER_BAG_MODIFY_SUCCEED = 1002;
    public const ushort PLAYER_BAG_MODIFY_FAIL = 1003;

    public const ushort PLAYER_ROLE_LEVELUP_SUCCED = 1004;
    public const ushort PLAYER_ROLE_LEVELUP_FAIL = 1005;
    /// <summary>
    /// 1007 is listed before 1006, so look ids up by value rather than by position.
    /// </summary>
    public const ushort PLAYER_ROLE_STARUP_FAIL = 1007;


    public const ushort PLAYER_ROLE_STARLEVELUP_SUCCED = 1006;



    /// <summary>
    /// These two ids sit in the 1800 range, away from the other role results.
    /// </summary>
    public const ushort PLAYER_ROLE_ALLLEVEL_SUCCED = 1815;
    public const ushort PLAYER_ROLE_ALLLEVEL_RESULTCODE_SUCCED = 1814;


    // 商城
    public const ushort MALL_GETMALLINFO = 1500;
    /// <summary>
    /// The mall buy results use 1010 and 1011, not the 1500 range used by the info request above.
    /// </summary>
    public const ushort MALL_BUY_SUCCED = 1010;
    public const ushort MALL_BUY_FAIL = 1011;

    // 道具售卖
    public const ushort ITEM_SELL_SUCCED = 1012;
    public const ushort ITEM_SELL_FAIL = 1013;

    // VIP
    public const ushort VIP_GETINFO = 1602;
    public const ushort VIP_PACK_GET = 1603;
    // 任务
    public const ushort TASK_GETTASKINFO = 1604;
    public const ushort TASK_GETREWARD = 1605;
    /// <summary>
    /// PLAYER_INFO (1606) and PLAYER_INFO_UPDATE (1498) are separate ids, and each needs its own
    /// handler.
    /// </summary>
    public const ushort PLAYER_INFO = 1606;
    public const ushort ITEMS_BACK = 1607;
    public const ushort ROLE_BACK = 1608;
    public const ushort INIT_BUFF_LIST = 1609;
    //角色招募
    public const ushort ROLE_RECRUIT_RESULT = 1601;
    public const ushort PLAYER_BAG_UPDATE = 1497;
    public const ushort PLAYER_INFO_UPDATE = 1498;
    public const ushort PLAYER_ROLEINFO_UPDATE = 1499;

    public const ushort ROLE_STARUP_UPDATE = 1502;
    public const ushort SIGN_IN_INFO = 1018;//用户签到获得奖励
    public const ushort SIGN_IN_INIT_DATA = 1501;
    public const ushort SIGN_IN_SUCCED = 1014;
    public const ushort SIGN_IN_FAIL = 1015;

    public const ushort RANK_LIST = 1700;
    public const ushort RANK_PLAYER_INFO = 1701;

    public const ushort FIRST_RECHARGE_INFO = 1702;
    public const ushort FIRST_RECHARGE = 1703;

    public const ushort VIP_PACKAGE_GET_INFO = 1707;

    public const ushort RECHARGE_FAIL = 1800;

    /// <summary>
    /// 99 is the only id below 1000.
    /// </summary>
    public const ushort ERROR_MSG = 99;

    public const ushort ENDLESS_GAME_START_SUCCES = 1708;

    public const ushort BUFF_LIST_UPDATE = 1710;
    public const ushort RANDOM_BUFF_UPDATE = 1709;
    public const ushort RANDOM_BUFF_BUY_SUCCED = 1714;

    // 结算完成(更新玩家信息)
    public const ushort GAME_SETTLE = 1610;
    // 购买buff成功
    public const ushort BUY_BUFF_SUCCED = 1713;
    // 充值成功
    public const ushort RECHARGE_SUCCED = 1022;
    // 月卡续费
    public const ushort MONTH_CARD_XETRA_REWARD = 1711;
    // 领取每日必得
    public const ushort DAILY_GET = 1712;
    // 购买复活成功
    public const ushort BUY_RELIVE_SUCCED = 1716;
    // 获得活动全部复活次数
    public const ushort RELIVE_TIMES = 1715;

    /// <summary>
    /// The three activity info ids 1718 to 1720 follow the relive ids; 1717 is not used here.
    /// </summary>
    public const ushort GET_POWER_AC_INFO = 1718;
    public const ushort GET_EC_AC_INFO = 1719;
    public const ushort GET_RMB_AC_INFO = 1720;

    public const ushort GET_PACKGE_INFO = 1802;
    public const ushort UPDATE_PACKGE_INFO = 1803;
    public const ushort BUY_RMB_PACK_SUCCED = 1804;

    // 结算的月卡
    public const ushort GAME_OVER_REWARD_CARD = 1805;
    // 主线三星奖励
    public const ushort FIRST_THREE_STAR_REWARD = 1806;
    // 更新主线关卡获得的星星数
    public const ushort BATTLE_STAR_UPDATE = 1807;

    // 返回战斗界面的架构以及奖励
    public const ushort BATTLE_GAME_START_SUCCED = 1808;
    public const ushort BATTLE_GAME_GETALLCARD = 1810;

    // 新手礼包
    public const ushort NOVICE_PACKS = 1809;

    // 更新主线关卡星星总数奖励领取
    public const ushort UPDATE_STAR_REWARD_GET = 1811;

    // 返回获得在限时活动中的次数
    public const ushort GET_ACTIVITY_SUCCED = 1813;



}
