/// <summary>
/// Role creation results. Zero means success, and every other value is a failure reason to show the
/// player.
/// </summary>
public enum eCREATEROLE_RESULTCODE
{
	RC_ROLE_CREATE_SUCCESS	= 0,	// 创建角色成功
	RC_ROLE_CREATE_USER_NOEXIST	= 1,	// 用户名不存在
	RC_ROLE_CREATE_CHAR_EXIST	= 2,	// 角色已经存在
	RC_ROLE_CREATE_NICKNAME_EXIST	= 3,	// 昵称已经存在
	RC_ROLE_CREATE_DB_ERROR	= 4,	// 创建角色失败
	RC_ROLE_CREATE_DB_RETVALUE_ERROR	= 5,	// 创建角色返回值异常
	RC_ROLE_CREATE_NICKNAME_LENGTH_ERROR	= 6,	// 角色名长度不对
	RC_ROLE_FILTERWORD_ERROR	= 7,	// 关键字过滤失败
}
