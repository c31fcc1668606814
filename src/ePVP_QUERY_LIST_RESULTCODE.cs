/// <summary>
/// PVP list query results: zero is success, followed by failure and unknown error.
/// </summary>
public enum ePVP_QUERY_LIST_RESULTCODE
{
	RC_DB_CLEINT_QUERY_PVP_LIST_SUCCESS	= 0,
	RC_DB_CLEINT_QUERY_PVP_LIST_FAILED	= 1,	// pvp列表查询失败
	RC_DB_CLEINT_QUERY_PVP_LIST_UNKNOW_ERROR	= 2,	// pvp未知错误 /未知方式
}
