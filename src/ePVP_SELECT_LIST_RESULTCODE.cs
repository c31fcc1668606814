/// <summary>
/// PVP ranking list results: success at zero, followed by failure and unknown error.
/// </summary>
public enum ePVP_SELECT_LIST_RESULTCODE
{
	RC_DB_CLEINT_PVP_RANKING_PVP_LIST_SUCCESS	= 0,
	RC_DB_CLEINT_PVP_RANKING_PVP_LIST_FAILED	= 1,	// 查询保存的数据失败
	RC_DB_CLEINT_PVP_RANKING_PVP_LIST_UNKNOW_ERROR	= 2,	// 查询保存的数据未知错误
}
