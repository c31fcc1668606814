/*
 * Names the numbers of the replies the handlers build with MessageBase, each bound to a
 * CustomMessageType entry. ResponseCommondId binds the client handlers to the same entries. Since
 * both take their numbers from CustomMessageType, editing an entry there moves both sides
 * together. Several names differ from their CustomMessageType entry; the value, not the name,
 * decides which client handler runs.
 */
namespace ServerSimulation
{
    /// <summary>
    /// Reply message numbers, each the number the client's handler is registered with
    /// (CustomMessageType).
    /// </summary>
    public class MessageType
    {
        /// <summary>
        /// ERROR carries an S2cErrorMessage built by MessageFactory with one ErrorMessageConstant
        /// code.
        /// </summary>
        public const ushort ERROR = CustomMessageType.ERROR_MSG;
        public const ushort LOGIN_FAIL = CustomMessageType.PLAYER_INIT_RESULTCODE;
        public const ushort PLAYER_INFO = CustomMessageType.PLAYER_INFO;
        /// <summary>
        /// Bound to PLAYER_INFO_UPDATE, the same number ResponseCommondId.playerInfoUpdate is bound
        /// to.
        /// </summary>
        public const ushort PLAYER_SIMPLE_INFO = CustomMessageType.PLAYER_INFO_UPDATE;
        public const ushort ITEM_BACK = CustomMessageType.ITEMS_BACK;
        public const ushort ROLE_BACK = CustomMessageType.ROLE_BACK;
        public const ushort BAGPACK_UPDATE = CustomMessageType.PLAYER_BAG_UPDATE;
        public const ushort SELL_SUCCESS = CustomMessageType.ITEM_SELL_SUCCED;

        public const ushort SIGN_IN_INFO = CustomMessageType.SIGN_IN_INFO;
        public const ushort SIGNIN_SUCCESS = CustomMessageType.SIGN_IN_SUCCED;

        public const ushort BUFF_LIST = CustomMessageType.INIT_BUFF_LIST;
        public const ushort BUFF_UPDATE = CustomMessageType.BUFF_LIST_UPDATE;
        public const ushort BUFF_BUY_SUCCESS = CustomMessageType.BUY_BUFF_SUCCED;
        public const ushort RANDOM_BUFF = CustomMessageType.RANDOM_BUFF_UPDATE;
        public const ushort BUFF_RANDOM_SUCCESS = CustomMessageType.RANDOM_BUFF_BUY_SUCCED;

        public const ushort FIRST_CHARGE = CustomMessageType.FIRST_RECHARGE_INFO;
        /// <summary>
        /// Bound to FIRST_RECHARGE, the number ResponseCommondId.first_recharge_update uses.
        /// </summary>
        public const ushort UPDATE_FIST_CHARGE = CustomMessageType.FIRST_RECHARGE;
        /// <summary>
        /// MALL_BUY_INFO and MALL_BUY_INFO_UPDATE use the gift-pack numbers; buyByRMB sends the
        /// update form with a one-entry MallBack list.
        /// </summary>
        public const ushort MALL_BUY_INFO = CustomMessageType.GET_PACKGE_INFO;
        public const ushort VIP_REWARD_GET = CustomMessageType.VIP_PACKAGE_GET_INFO;

        public const ushort LEVEL_SUCCESS = CustomMessageType.PLAYER_ROLE_LEVELUP_SUCCED;
        public const ushort LEVEL_FAIL = CustomMessageType.PLAYER_ROLE_LEVELUP_FAIL;
        public const ushort STAR_SUCCESS = CustomMessageType.PLAYER_ROLE_STARLEVELUP_SUCCED;
        public const ushort ROLE_LEVEL = CustomMessageType.PLAYER_ROLE_ALLLEVEL_SUCCED;
        public const ushort ALL_LEVEL_SUCCESS = CustomMessageType.PLAYER_ROLE_ALLLEVEL_RESULTCODE_SUCCED;
        public const ushort ROLE_STORE_RESULT = CustomMessageType.ROLE_RECRUIT_RESULT;
        public const ushort ROLE_UPDATE = CustomMessageType.PLAYER_ROLEINFO_UPDATE;
        public const ushort ROLE_TYPE_UPDATE = CustomMessageType.ROLE_STARUP_UPDATE;

        public const ushort CARD = CustomMessageType.GAME_OVER_REWARD_CARD;
        public const ushort START_SUCCESS = CustomMessageType.ENDLESS_GAME_START_SUCCES;
        public const ushort START_SCENE_SUCCESS = CustomMessageType.BATTLE_GAME_START_SUCCED;
        public const ushort GAME_SCORE = CustomMessageType.GAME_SETTLE;
        public const ushort GET_ALL_CARDS_SUCCESS = CustomMessageType.BATTLE_GAME_GETALLCARD;
        /// <summary>
        /// Carries the day's revive count in a ResultCode, as buyReBorn sends it.
        /// </summary>
        public const ushort REBORN_TIME = CustomMessageType.RELIVE_TIMES;
        public const ushort STAR_UPDATE = CustomMessageType.BATTLE_STAR_UPDATE;
        public const ushort THREE_STAR_EXTRA = CustomMessageType.FIRST_THREE_STAR_REWARD;
        public const ushort ROOKIE_PACKAGE = CustomMessageType.NOVICE_PACKS;
        public const ushort STAR_TOTAL_GET = CustomMessageType.UPDATE_STAR_REWARD_GET;

        public const ushort MALL_INFO = CustomMessageType.MALL_GETMALLINFO;
        public const ushort BUY_SUCCESS = CustomMessageType.MALL_BUY_SUCCED;
        public const ushort CHARGE_SUCCESS = CustomMessageType.RECHARGE_SUCCED;
        /// <summary>
        /// MONTH_CARD_BUY and MONTH_CARD_INFO both carry S2cMonthCardInfo with the cans given and
        /// the days left. Through MONTH_CARD_INFO the cans value is -1 when nothing was paid.
        /// </summary>
        public const ushort MONTH_CARD_BUY = CustomMessageType.MONTH_CARD_XETRA_REWARD;
        public const ushort MONTH_CARD_INFO = CustomMessageType.DAILY_GET;
        public const ushort BUY_RMB_SUCCESS = CustomMessageType.BUY_RMB_PACK_SUCCED;
        public const ushort MALL_BUY_INFO_UPDATE = CustomMessageType.UPDATE_PACKGE_INFO;
        /// <summary>
        /// Sent by buyReBorn with result 1 on a revive and 0 after an energy-can shortage.
        /// </summary>
        public const ushort BUY_REBORN_SUCCESS = CustomMessageType.BUY_RELIVE_SUCCED;
        public const ushort VIP_INFO = CustomMessageType.VIP_GETINFO;
        public const ushort VIP_GET_SUCCESS = CustomMessageType.VIP_PACK_GET;
        public const ushort TASK_INFO = CustomMessageType.TASK_GETTASKINFO;
        public const ushort TASK_REWARD = CustomMessageType.TASK_GETREWARD;
        public const ushort RANK_LIST = CustomMessageType.RANK_LIST;
        public const ushort RANK_PLAYER_INFO = CustomMessageType.RANK_PLAYER_INFO;
        /// <summary>
        /// Activity replies: the three info messages each carry one ResultCode, and
        /// ACTIVITY_REWARD_SUCCESS ends a granted claim with 0.
        /// </summary>
        public const ushort POWER_ACTIVITY_INFO = CustomMessageType.GET_POWER_AC_INFO;
        public const ushort EC_ACTIVITY_INFO = CustomMessageType.GET_EC_AC_INFO;
        public const ushort RMB_ACTIVITY_INFO = CustomMessageType.GET_RMB_AC_INFO;
        public const ushort ACTIVITY_REWARD_SUCCESS = CustomMessageType.GET_ACTIVITY_SUCCED;
    }
}
