/// <summary>
/// Client result codes framed by BEGIN at zero and END at six, so the real codes lie strictly
/// between the two markers.
/// </summary>
public enum eCLIENT_RESULTCODE
{
	RC_CLIENT_RESULTCODE_BEGIN	= 0,
	RC_RESTORE_COMBAT_STATE_SUCCESS	= 1,	// 记录战斗状态重新加载成功
	RC_RESTORE_COMBAT_STATE_FAILE	= 2,	// 记录战斗状态重新加载失败
	RC_GATE_PLAYER_COUNT_FULL	= 3,	// 游戏服务器在线人数已满
	RC_GATE_LOGIN_GAMESERVER_SELECTED_ERROR	= 4,	// 用户战斗状态服务器加载失败
	RC_CARDINVENTORY_FAILED	= 5,	// 卡牌背包已满
	RC_CLIENT_RESULTCODE_END	= 6,
}
