/// <summary>
/// Results of buying PVP counts: zero is success, 2 and 3 are limits reached, and 4 means too few
/// diamonds.
/// </summary>
public enum ePVP_BUY_COUNT_RESULTCODE
{
	RC_DB_CLEINT_PVPBuyCount_SUCCESS	= 0,
	RC_DB_CLEINT_PVPBuyCount_FAILED	= 1,	// 购买PVP数量失败
	RC_DB_CLEINT_PVPBuyCount_MAX	= 2,	// 今日购买数量达到上限
	RC_DB_CLEINT_PVPBuyCount_PVPCountMore	= 3,	// 挑战PVP数量达到上限
	RC_DB_CLEINT_PVPBuyCount_DiamondLess	= 4,	// 钻石数量不足
	RC_DB_CLEINT_PVPBuyCount_UNKNOW_ERROR	= 5,	// 未知错误
}
