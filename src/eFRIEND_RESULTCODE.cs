/// <summary>
/// Friend result codes in consecutive runs by operation. Values 0 to 7 cover sending a friend
/// request, 8 to 16 confirming one, 17 and 18 deleting a friend, 19 to 22 refusing one request, and
/// 23 to 25 refusing all of them. Success opens the add, confirm and refuse runs, at 0, 8, 19 and
/// 23, while the delete run holds only failure codes. Values start at zero, and there is no end
/// marker.
/// </summary>
public enum eFRIEND_RESULTCODE
{
	RC_FRIEND_ADD_SUCCESS	= 0,	// 添加玩家好友请求成功
	RC_FRIEND_ADD_APPLYCHAR_NOEXIST	= 1,	// 玩家申请好友不存在
	RC_FRIEND_ADD_USERNUMBER_NOEXIST	= 2,	// 添加的玩家好友编码不存在
	RC_FRIEND_ADD_DB_ERROR	= 3,	// 添加玩家好友申请失败
	RC_FRIEND_ADD_APPLYQUEUE_FULL	= 4,	// 对方好友请求列表已满
	RC_FRIEND_ADD_APPLY_ISEXIST	= 5,	// 玩家已添加该好友，无需重新申请
	RC_FRIEND_ADD_APPLY_CHAR_NOEXIST	= 6,	// 申请好友添加的玩家信息
	RC_FRIEND_ADD_APPLY_ALREADY_FRIENDS	= 7,	// 已经是好友
	RC_FRIEND_ADD_CONFIRM_SUCCESS	= 8,	// 确认添加好友成功
	RC_FRIEND_ADD_CONFIRM_APPLY_NOEXIST	= 9,	// 请求好友不存在
	RC_FRIEND_ADD_CONFIRM_USERNUMBER_NOEXIST	= 10,	// 确认添加好友时对方编码不存在
	RC_FRIEND_ADD_CONFIRM_DB_ERROR	= 11,	// 添加好友时数据库异常
	RC_FRIEND_ADD_CONFIRM_ALREADY_FRIENDS	= 12,	// 该好友已添加，无需重复添加
	RC_FRIEND_ADD_CONFIRM_FRIENDS_TOOMATCH	= 13,	// 已达到玩家好友数量上限
	RC_FRIEND_ADD_CONFIRM_UNKNOWN_DBERROR	= 14,	// 添加成为好友时数据库异常
	RC_FRIEND_ADD_CONFIRM_DELETE_SUCCESS	= 15,	// 对方同意好友请求反向添加好友删除之前请求成功
	RC_FRIEND_ADD_CONFIRM_NOFRIENDINFO	= 16,	// 添加好友对方拦截好友列表不存在
	RC_FRIEND_DEL_FRIENDINFO_NOEXIST	= 17,	// 删除好友好友列表不存在
	RC_FRIEND_DEL_DB_ERROR	= 18,	// 删除好友数据库错误
	RC_FRIEND_REFUSE_ONE_APPLY_FRIEND_SUCCESS	= 19,	// 拒绝单个加好友请求，成功
	RC_FRIEND_REFUSE_ONE_APPLY_FRIEND_NOEXIST	= 20,	// 拒绝单个加好友请求，好友请求列表的记录不存在
	RC_FRIEND_REFUSE_ONE_APPLY_FRIEND_FAILED	= 21,	// 拒绝单个加好友请求，删除单条失败
	RC_FRIEND_REFUSE_ONE_APPLY_FRIEND_UNKNOW	= 22,	// 拒绝单个加好友请求，原因未知
	RC_FRIEND_REFUSE_ALL_APPLY_FRIEND_SUCCESS	= 23,	// 拒绝全部加好友请求，成功
	RC_FRIEND_REFUSE_ALL_APPLY_FRIEND_FAILED	= 24,	// 拒绝全部加好友请求，删除单条失败
	RC_FRIEND_REFUSE_ALL_APPLY_FRIEND_UNKNOW	= 25,	// 拒绝全部加好友请求，原因未知
}
