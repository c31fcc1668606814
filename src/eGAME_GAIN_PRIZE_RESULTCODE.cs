/// <summary>
/// Prize-claim result codes between BEGIN at 0 and END at 10. Success is 1, values 4 and 5 are the
/// ordinary claim-time checks, and 7 to 9 are the VIP failures.
/// </summary>
public enum eGAME_GAIN_PRIZE_RESULTCODE
{
	RC_GAME_GAIN_PRIZE_RESULTCODE_BEGIN	= 0,
	RC_GAME_GAIN_PRIZE_SUCC	= 1,	// 发送礼品成功
	RC_GAME_GAIN_PRIZE_EXIST	= 2,	// 已经发过礼品
	RC_GAME_GAIN_PRIZE_FAILED	= 3,	// 发送礼品失败
	RC_GAME_GAIN_PRIZE_TIMEOUT	= 4,	// 领取礼品时间过了
	RC_GAME_GAIN_PRIZE_EARLY	= 5,	// 领取礼品时间还不到
	RC_GAME_GAIN_PRIZE_CHECK_FAILED	= 6,	// 礼品的物品检查不通过
	RC_GAME_GAIN_PRIZE_VIP_UNABLE	= 7,	// 该玩家尚不是VIP,不能领取VIP礼品
	RC_GAME_GAIN_PRIZE_VIP_EARLY	= 8,	// VIP礼品时间还不能领取
	RC_GAME_GAIN_PRIZE_VIP_TIMEOUT	= 9,	// VIP礼品超时
	RC_GAME_GAIN_PRIZE_RESULTCODE_END	= 10,
}
