/// <summary>
/// Explore results. Only zero means success.
/// </summary>
public enum eEXPLORE_RESULTCODE
{
	RC_EXPLORE_SUCCESS	= 0,	// 探险成功
	RC_EXPLORE_FAILED	= 1,	// 探险失败
	RC_EXPLORE_LV_ERROR	= 2,	// 玩家等级和探险等级未匹配
	RC_EXPLORE_ATBATTLE	= 3,	// 玩家在战斗状态
	RC_EXPLORE_PRIZEISNOTOPEN	= 4,	// 探险未开启
	RC_EXPLORE_POINTNOTENOUGH	= 5,	// 活力点数不够
	RC_EXPLORE_NOPRIZE	= 6,	// 没有奖励
	RC_EXPLORE_REWARDSTYPE_FAILED	= 7,	// 探险奖励类型错误
}
