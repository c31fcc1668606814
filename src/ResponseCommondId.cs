/// <summary>
/// Client handler ids, cast to ushort in [MessageHandler]. The numbers are those of CustomMessageType.
/// </summary>
public enum ResponseCommondId : ushort
{
    /// <summary>
    /// Each member takes its number from CustomMessageType, matching the MessageType constant bound
    /// to the same entry. A reply sent with that constant reaches the handler registered with this
    /// member.
    /// </summary>
    errorInfo = CustomMessageType.ERROR_MSG,
    logFail = CustomMessageType.PLAYER_INIT_RESULTCODE,
    login = CustomMessageType.PLAYER_INIT_INFO,
    playerInfo = CustomMessageType.PLAYER_INFO,
    playerInfoUpdate = CustomMessageType.PLAYER_INFO_UPDATE,
    itemBack = CustomMessageType.ITEMS_BACK,
    roleBack = CustomMessageType.ROLE_BACK,
    signInGetSucced = CustomMessageType.SIGN_IN_INFO,
    signInSucced = CustomMessageType.SIGN_IN_SUCCED,
    /// <summary>
    /// signIn is bound to the sign-in failure number; the value, not the name, decides which
    /// replies it receives.
    /// </summary>
    signIn = CustomMessageType.SIGN_IN_FAIL,
    signInTotalDays = CustomMessageType.SIGN_IN_INIT_DATA,

    /// <summary>
    /// storeInfo shares MALL_GETMALLINFO with MessageType.MALL_INFO, the message mall/getMallInfo
    /// sends.
    /// </summary>
    storeInfo = CustomMessageType.MALL_GETMALLINFO,
    buySucced = CustomMessageType.MALL_BUY_SUCCED,
    fail = CustomMessageType.MALL_BUY_FAIL,
    chargeSucced = CustomMessageType.RECHARGE_SUCCED,
    chargeFail = CustomMessageType.RECHARGE_FAIL,
    first_recharge = CustomMessageType.FIRST_RECHARGE_INFO,
    first_recharge_update = CustomMessageType.FIRST_RECHARGE,
    buffLst = CustomMessageType.INIT_BUFF_LIST,
    buffLstUpdate = CustomMessageType.BUFF_LIST_UPDATE,
    fixedBuffSucced = CustomMessageType.BUY_BUFF_SUCCED,
    randomInfo = CustomMessageType.RANDOM_BUFF_UPDATE,
    randomSucced = CustomMessageType.RANDOM_BUFF_BUY_SUCCED,
    /// <summary>
    /// monthCardInfoSucced receives MONTH_CARD_BUY from buyMonthCard, and monthCardInfoGetSucced
    /// receives MONTH_CARD_INFO from getMonthCardInfo.
    /// </summary>
    monthCardInfoSucced = CustomMessageType.MONTH_CARD_XETRA_REWARD,
    monthCardInfoGetSucced = CustomMessageType.DAILY_GET,
    /// <summary>
    /// These receive the three activity info replies and the success reply that ActivityAction
    /// sends.
    /// </summary>
    getPowerAC = CustomMessageType.GET_POWER_AC_INFO,
    getEnergyAC = CustomMessageType.GET_EC_AC_INFO,
    getRmbcAC = CustomMessageType.GET_RMB_AC_INFO,
    getPowerSucced = CustomMessageType.GET_ACTIVITY_SUCCED,
    initpackgfacitivity = CustomMessageType.GET_PACKGE_INFO,
    updatepackgfacitivity = CustomMessageType.UPDATE_PACKGE_INFO,
    buyrmbSucced = CustomMessageType.BUY_RMB_PACK_SUCCED,

    rankInfoGrabSucced = CustomMessageType.RANK_LIST,
    wealFInfo = CustomMessageType.RANK_PLAYER_INFO,
}
