/// <summary>
/// Mail results. The type name is misspelled (RESULTCDOE) and has to be referenced exactly as
/// written.
/// </summary>
public enum eMAIL_RESULTCDOE
{
	RC_CREATE_PLAYERMAIL_SUCCESS	= 0,	// 系统发送 奖励邮件 成功
	RC_CREATE_PLAYERMAIL_CHAR_NOEXIST	= 1,	// 角色不存在
	RC_CREATE_PLAYERMAIL_MAIL_FULL	= 2,	// 邮箱已满
	RC_CREATE_PLAYERMAIL_DB_ERROR	= 3,	// 系统发送 奖励邮件 失败
	/// <summary>
	/// Returned when the new mail's id came back as zero.
	/// </summary>
	RC_CREATE_PLAYERMAIL_IDENTITY_NULL	= 4,	// 添加邮件id的 为0
	RC_DELETE_ONE_MAIL_SUCCESS	= 5,	// 删除一封邮件成功
	RC_DELETE_ONE_MAIL_CHAR_NOEXIST	= 6,	// 删除一封邮件  角色不存在
	RC_DELETE_ONE_MAIL_CHAR_FAILED	= 7,	// 删除一封邮件  该邮件不存在
	RC_DELETE_ONE_MAIL_DB_ERROR	= 8,	// 删除一封邮件 没删掉
	RC_DELETE_ALL_MAIL_SUCCESS	= 9,	// 删除全部邮件成功
	RC_DELETE_ALL_MAIL_CHAR_NOEXIST	= 10,	// 删除全部邮件  角色不存在
	RC_DELETE_ALL_MAIL_CHAR_FAILED	= 11,	// 删除全部邮件 该邮件 为空
	RC_DELETE_ALL_MAIL_DB_ERROR	= 12,	// 删除全部邮件 没删掉
}
