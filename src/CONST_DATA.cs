/*
 * Game-wide constants for limits, sizes, timers, message bases and id ranges, plus a tiered count
 * helper and an about-text accessor. The const members are compile-time constants, so their values
 * are baked into any code that references them and take effect there only after that code is
 * rebuilt. AboutLabel is the only member that does work at runtime: it reads from
 * IAPController.instance each time it is accessed.
 */
using UnityEngine;

#region CONST_DATA
public static class CONST_DATA 
{
    /// <summary>
    /// Maps a count to a tier from 1 to 3 using strict thresholds. 401 or more gives 3, 201 to 400
    /// gives 2, and anything up to 200, including 0, gives 1. For example, 200 returns 1 and 201
    /// returns 2.
    /// </summary>
    public static int GetGenerateCount(uint _count)
    {
        if (_count > 400)
        {

            return 3;

        }
        else if (_count > 200)
        {
            return 2;
        }
        else
        {
            return 1;
        }

    }

    public const ushort MAX_STAR_LEVEL = 5;
    public const int MAX_EQUIPMENT_SLOT_NUM = 4;
    public const int MAX_SINGLE_EQUUPMENT_ITEM_NUM = 2;
    public const int MAX_LEVEL_OF_STAR = 20;
    public const int MAX_ROLE_LEVEL = 99;
    public const int MAX_USERNAME = 36;
    public const int MAX_SESSIONKEY = 40;
    public const int MAX_SDK_TOKEN = 256;
    /// <summary>
    /// These are message id bases. Login messages start at 8192 and game messages at 16384, which
    /// leaves 8192 ids for the login range below the game range. Result codes start higher still,
    /// at 36864.
    /// </summary>
    public const int Msg_Login_Begin = 8192;
    public const int Msg_Game_Begin = 16384;
    public const float Max_BullteFlySpeed = 50f;
    public const float Max_RoleLandscapeMoveSpeed = 20f;
    public const float Max_RoleForwordSpeed = 15f;
    /// <summary>
    /// The track and grid sizes fit together: a row of SingLine_Grid_Count = 7 cells, each
    /// Single_Grid_WidthHeigth = 1 wide, spans 7, the same as Max_TrackWidth.
    /// </summary>
    public const float Max_TrackWidth = 7f;
    public const float Max_TrackLength = 8f;
    public const int Max_RoadRowlength = 10;
    public const int SingLine_Grid_Count = 7;
    public const int Max_CheckBullteDistance = 13;
    public const float Single_Grid_WidthHeigth = 1f;
    public const int Max_MapLength = 100;
    public const int Msg_ResultCode_Begin = 36864;
    public const int MAX_RECRUITCARD_COUNT = 10;
    public const int MAX_DEVOURCARD_SIZE = 5;
    public const int MAX_RANKUP_SIZE = 5;
    public const int MAX_STRENGTHEN_SIZE = 30;
    public const int Max_TIPS_SIZE = 13;
    public const int MAX_CARD_SELL_SIZE = 10;
    public const int Max_NpcSkillCount = 6;
    public const int Max_PlayerBattleArray = 3;
    public const int MAX_REINFORCEMENTS_COUNT = 10;
    public const int MAX_FRIENDREINFORCEMENTS_COUNT = 6;
    public const int MAX_STRANGENESSREINFORCEMENTS_COUNT = 4;
    /// <summary>
    /// The prestige reinforcement limits are uint and add up: 5 friend plus 10 stranger equals the
    /// total of 15. The int limits above follow the same pattern, where 6 plus 4 equals 10.
    /// </summary>
    public const uint MAX_WEIWANGREINFORCEMENTS_COUNT = 15;
    public const uint MAX_FRIENDWEIWANGREINFORCEMENTS_COUNT = 5;
    public const uint MAX_STRANGENESSREINFOWEIWANGRCEMENTS_COUNT = 10;
    public const uint MAX_BATTLESCENE_COUNT = 1000;
    public const uint MAX_BATTLESTAR_COUNT = 3;
    public const int RANDOM_BUFF_ITEM_ID = 40001;

    public const int TRANSFER_GATE_RATE=30;                             // 传送门概率
    public const int RELIVE_ID=60001;                                   //复活气泡
    /// <summary>
    /// The literals 10001 and 50004 also appear in CoreDataManager's fixed list of random package
    /// ids, so changing one of these ids means changing that list too.
    /// </summary>
    public const int MONTH_CARD_ID=10001;                               //月卡的ID
    public const int KITTY_MALL_ID=50004;                               //kitty商城ID
    public const int GUIDANCE_ROAD_COUNT = 33;                          // 引导关种子数量
    public const int MAX_BATTLE_STAR = 3;                                  // 最大的星星
    public const int MAX_GUAIDANCE_INDEX = 11;                              // 引导次数
    public const int BATTLE_COST_POWER=5;                               //每次战斗消耗体力

    public const int MAX_NICKNAME = 19;                                 // 最大的名称
    public const int MAX_SERVERNAME = 64;                               // 最大的服务器名称
    public const int MAX_ENERGY=50;                                        // 最大的能量
    public const int MIN_ATTACK = 0;                                    // 最小的攻击力
    public const int MIN_SPEED = 0;                                     // 最小的速度
    /// <summary>
    /// Rates and values are separate MIN/MAX pairs on different scales. MIN_CRITICAL_VALUE of 15000
    /// exceeds MAX_CRITICAL of 10000, so mixing up a rate bound with a value bound would give an
    /// empty range.
    /// </summary>
    public const int MAX_SPEED = 69999;                                 // 最大的速度
    public const int MIN_CRITICAL = 0;                                  // 最小的暴击率
    public const int MAX_CRITICAL = 10000;                              // 最大的暴击率
    public const int MIN_CRITICAL_VALUE = 15000;                        // 最小的暴击伤害
    public const int MAX_CRITICAL_VALUE = 40000;                        // 最大的暴击伤害

    public const int MIN_BLOCK = 0;                                     // 最小的格挡率
    public const int MAX_BLOCK = 10000;                                 // 最大的格挡率
    public const int MIN_BLOCKVALUE = 1500;                             // 最小的格挡值
    public const int MAX_BLOCKVALUE = 8000;                             // 最大的格挡值

    /// <summary>
    /// Enemy sizes descend from 240 to 128 to 90, and both player sizes, 65 and 85, are smaller
    /// than the smallest enemy.
    /// </summary>
    public const int LARGE_ENEMY_SIZE = 240;                             // 大型敌人的大小
    public const int MID_ENEMY_SIZE = 128;                               // 中型敌人的大小
    public const int SMALL_ENEMY_SIZE = 90;                             // 小型敌人的大小      

    public const int SMALL_PLAYER_SIZE = 65;                            // 小型玩家的大小
    public const int LARGE_PLAYER_SIZE = 85;

    public const int MAX_NOTIFY_LENGTH                       = 200;    // 最长的拉登跑马灯信息

    public const int MAX_EXPLORE_LV = 10;
    public const int ROWNUM = 5;
    /// <summary>
    /// ITEMX of -430 is exactly minus two ITEMWIDTH steps (2 × 215). Five (ROWNUM) positions spaced
    /// ITEMWIDTH apart from ITEMX therefore end at +430, symmetric about zero.
    /// </summary>
    public const int ITEMHEIGTH = 210;
    public const int ITEMWIDTH = 215;
    public const int ITEMX = -430;
    public const int ITEMY = 340;

    public const int MAX_MAIL_NUM = 50;                                 // 玩家最大邮箱大小
    public const int MAX_MAIL_TITLE_LEN = 27;                           // 玩家最大邮箱标题长度
    public const int MAX_MAIL_CONTENT_LEN = 129;                        // 玩家最大邮箱信内容长度
    public const int MAX_FRIEND_COUNT = 40;                             // 最大好友个数
    public const int MAX_APPLYFRIEND_COUNT = 20;                        // 最大申请好友个数
    public const int MAX_BUYSTORE_COUNT = 15;                           // 每天常驻商店刷新最大数量 
    public const int MAX_BUYBLACKMARKET_COUNT = 15;                     // 每天黑市商店刷新最大数量 
    public const int MAX_BUY_HONOR_MARKET_COUNT = 15;                   // 每天荣誉商店刷新最大数量 
    public const int MAX_ACTIVITYGOODS_COUNT = 15;                      // 每天活动商店刷新最大数量
    public const int MAX_ACTIVITYVIP_COUNT = 15;                        // vip商店最大值
    public const int MAX_EQUIPMENT = 80;                                // 装备容器的最大值

    public const int MAX_TASKINFO_NUM = 50;                             // 邮件最大的长度
    public const int MAX_TASKPRIZECARD_COUNT = 2;                       // 任务的最大容器数量
    public const int MAX_TASKPRIZEITEM_COUNT = 2;                       // 任务的最大道具容器

    public const int MAX_DROPCARD_COUNT = 20;                           // 召唤的最大次数
    public const int MAX_DROPITEM_COUNT = 10;                           // 召唤的最大道具数量

    public const int MAX_PLAYERBATTLEARRAY_COUNT = 5;                   // 玩家的战斗阵型
    public const int MAX_PLAYERBATTLEARRAY_SLOT_COUNT = 3;              // 玩家的每个战斗阵型最大槽数量

    public const int MAX_IP_LEN = 32;
    public const int MAX_GOOD_NAME_LENGTH = 64;
    public const int MAX_LUACHAR_LEN = 100;
    public const int MAX_STRANGENGUIDE_COUNT = 11;
    /// <summary>
    /// 86400, 14400 and 7200 are 24, 4 and 2 times 3600, while 1800 and 180 are smaller steps of
    /// the same unit.
    /// </summary>
    public const int TIME_EXPLORE_INTERVAL = 1800;
    public const int TIME_ENARGY_INTERVAL = 180;
    public const int TIME_DIAMONDRECRUIT_INTERVAL = 86400;
    public const int TIME_FRIENDPOINTRECRUIT_INTERVAL = 14400;
    public const int TIME_REFRESHBLACKMARKET_INTERVAL = 7200;

    /// <summary>
    /// The category bases ascend and leave gaps of 20, 50 and 20 ids between CA, CB, CG and CW.
    /// Being bytes, none of them can exceed 255.
    /// </summary>
    public const byte CA_CATEGORY_BASE =                 10;            // CA命令的起始值，因为C2S_GAME_END系列命令不能被加密
    public const byte CB_CATEGORY_BASE =                 30;            // CB命令的起始值
    public const byte CG_CATEGORY_BASE =                 80;            // CG命令的起始值
    public const byte CW_CATEGORY_BASE =                 100;            // CW命令的起始值

    public const int MAX_PLAYERBATTLEARRAY_SLOT_PVP_COUNT = 3;
    public const int MAX_PVP_PLAYER_LIST = 20;                          // 玩家的组队列表最大值
    public const int MAX_PVP_RANKING_MAX = 50;                          // 玩家的战队排名最大值
    public const int MAX_FOR_ONEBATTLE_COUNT = 6;                       // 每场pvp对战的玩家数量

    public const int PAY_ORDER_SERIAL_MAX = 64;                         // 缓冲区的大小
    public const int PVP_COUNT = 5;                                     // PVPCount

    #region const

    public const int SPR6_B_LEN = 32;       //B
    public const int SPR6_g_Len = 1;	    //g
    public const int SPR6_N_Len = 32;	    //N
    public const int SPR6_s_Len = 32;	    //s
    public const int SPR6_unk3_Len = 16;    //unk3
    public const int SPR6_A_Len = 32;	    //A
    public const int SPR6_M_Len = 20;	    //M
    public const int SPR6_CRCHASH_LEN = 20;	    //CRCHASH
    public const int SPR6_unk_Len = 16;     //unk
    public const int MAX_SESSIONKEYCOUNT = 36;//保存login里的DH key
    public const int SPR6_sessionkey_Len = 20;//拿到login返回的session key
    #endregion

    #region UID_BASE
    /// <summary>
    /// The clone id ranges are ordered and do not overlap: monsters 1 to 10000, then the single
    /// EMPTY_CLONE_ID 10001, items 10003 to 20000 and bosses 20001 to 30000. Any id therefore falls
    /// in at most one range.
    /// </summary>
    public const int MONSTER_CLONE_STARTID = 1;                     // 克隆的怪物的起始id
    public const int MONSTER_CLONE_ENDID = 10000;                   // 克隆的怪物的ENDID
    public const int EMPTY_CLONE_ID = 10001;                        // 大头
    public const int ITEM_CLONE_STARTID = 10003;                    // 道具的起始ID
    public const int ITEM_CLONE_ENDID = 20000;                      // 道具的结束ID
    public const int BOSS_CLONE_STARTID = 20001;                    // BOSS的起始ID
    public const int BOSS_CLONE_ENDID = 30000;                      // BOSS 的结束ID
    #endregion

    /// <summary>
    /// Evaluated on every read rather than cached, so IAPController.instance must already exist
    /// when AboutLabel is used.
    /// </summary>
    public static string AboutLabel
    {
        get { return IAPController.instance.GetAbout(); }
    }
}
#endregion
