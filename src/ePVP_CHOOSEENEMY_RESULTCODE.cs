/// <summary>
/// Choosing a PVP opponent. Zero means success.
/// </summary>
public enum ePVP_CHOOSEENEMY_RESULTCODE
{
	RC_DB_CLEINT_ChooseEnemy_SUCCESS	= 0,
	RC_DB_CLEINT_ChooseEnemy_FAILED	= 1,	// 选择对手 失败
	RC_DB_CLEINT_ChooseEnemy_PVPCountLess	= 2,	// 挑战PVP次数 不足
	RC_DB_CLEINT_ChooseEnemy_Your_Ranking_LOW	= 3,	// 自己的排名高于挑战对手的排名
	RC_DB_CLEINT_ChooseEnemy_UNKNOW_ERROR	= 4,	// 未知错误
}
