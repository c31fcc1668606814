/// <summary>
/// Role query results: zero means found, one marks a new player, and two an unexpected database
/// return value.
/// </summary>
public enum eQUERYROLE_RESULTCODE
{
	RC_ROLE_QUERY_FIND_SUCC	= 0,	// 查询角色成功
	RC_ROLE_QUERY_NEWPLAYER	= 1,	// 新来的玩家
	RC_ROLE_QUERY_DB_RETVALUE_ERROR	= 2,	// 查询角色数据库返回值特殊
}
