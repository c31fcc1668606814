/// <summary>
/// Login result codes, with success at zero. Values 1 to 12 cover general failures such as account
/// writes, repeat logins, missing servers, name length, session key and unknown version. Values 13
/// to 42 hold the results of external token checks, with one run per provider: 13 to 20, 21 to 27,
/// 28 to 32, 33 to 36, 37 to 40 and 41 to 42. The success code has no fixed place within a run. It
/// comes first in most runs, second in the 21 to 27 run, and last in the final run, so a handler
/// must match each code by name rather than by position.
/// </summary>
public enum eLOGIN_RESULTCODE
{
	RC_LOGIN_SUCC	= 0,	// 登陆成功
	RC_LOGIN_ADDACCOUNT_FAILED	= 1,	// 添加帐号失败
	RC_LOGIN_UPDATEACCOUNTTIME_FAILED	= 2,	// 更新登陆时间失败
	RC_LOGIN_FIND_REPETITIONLOGIN	= 3,	// 发现重复登陆
	RC_LOGIN_WAITCLEAN	= 4,	// 等待清理
	RC_LOGIN_DB_RETVALUE_ERROR	= 5,	// 数据库返回结果错误
	RC_LOGIN_NOLOGINSERVER	= 6,	// 没有找到登录服
	RC_LOGIN_NOGAMESERVER	= 7,	// 没有找到游戏服
	RC_LOGIN_USERNAME_LENGTH_ERROR	= 8,	// 用户名长度错误
	RC_LOGIN_SESSIONKEY_FAILED	= 9,	// SESSIONKEY失败
	RC_LOGIN_ACCOUNTNAME_CHECK_FAILED	= 10,	// 账户名称检查失败
	RC_LOGIN_UNKOWN_FAILED	= 11,	// 无法识别验证方式
	RC_LOGIN_UNKOWN_VERSION	= 12,	// 未知版本
	RC_LOGIN_KUAIYONG_TOKEN_CHCEK_RESULT_TOKEN_SUCCESS	= 13,	// 快用token验证结果成功
	RC_LOGIN_KUAIYONG_TOKEN_CHCEK_RESULT_PARAM_ERROR	= 14,	// 快用token验证结果参数错误
	RC_LOGIN_KUAIYONG_TOKEN_CHCEK_RESULT_TOKEN_INVALID	= 15,	// 快用token验证结果token失效
	RC_LOGIN_KUAIYONG_TOKEN_CHCEK_RESULT_SERVER_BUSY	= 16,	// 快用token验证结果服务器忙
	RC_LOGIN_KUAIYONG_TOKEN_CHCEK_RESULT_APP_INVALID	= 17,	// 快用token验证结果应用不存在或已被禁用
	RC_LOGIN_KUAIYONG_TOKEN_CHCEK_RESULT_SIGN_INVALID	= 18,	// 快用token验证结果应用签名校验失败
	RC_LOGIN_KUAIYONG_TOKEN_CHCEK_RESULT_ACCOUNT_UNEXIST	= 19,	// 快用token验证结果用户不存在
	RC_LOGIN_KUAIYONG_TOKEN_CHCEK_RESULT_UNKNOW_ERROR	= 20,	// 快用未知结果
	RC_LOGIN_Token_Check_Result_91_Failed	= 21,	// 91token验证失败
	RC_LOGIN_Token_Check_Result_91_Token_Success	= 22,	// token验证成功
	RC_LOGIN_Token_Check_Result_91_AppId_Invalid	= 23,	// AppId无效
	RC_LOGIN_Token_Check_Result_91_Act_Invalid	= 24,	// Act无效
	RC_LOGIN_Token_Check_Result_91_Param_Invalid	= 25,	// 参数无效
	RC_LOGIN_Token_Check_Result_91_Sign_Invalid	= 26,	// 签名无效
	RC_LOGIN_Token_Check_Result_91_SessionId_Invalid	= 27,	// sessionid无效
	RC_LOGIN_Token_Check_Result_XY_Success	= 28,	// 逍遥验证token成功
	RC_LOGIN_Token_Check_Result_XY_Uid_NotNull	= 29,	// 逍遥验证uid不存在
	RC_LOGIN_Token_Check_Result_XY_Less_Appid	= 30,	// 逍遥验证发现没有此appid
	RC_LOGIN_Token_Check_Result_XY_Token_TimeOut	= 31,	// 逍遥验证token过期
	RC_LOGIN_Token_Check_Result_XY_Check_Faild	= 32,	// 逍遥验证授权失败
	RC_LOGIN_Token_Check_Result_I4_Success	= 33,	// 爱思授权token验证成功
	RC_LOGIN_Token_Check_Result_I4_Token_Invalid	= 34,	// 爱思授权token验证无效
	RC_LOGIN_Token_Check_Result_I4_User_NotExist	= 35,	// 爱思授权user不存在
	RC_LOGIN_Token_Check_Result_I4_Session_Timeout	= 36,	// 爱思授权session过期
	RC_LOGIN_Token_Check_Result_PP_Success	= 37,	// PP授权成功
	RC_LOGIN_Token_Check_Result_PP_Param_Error	= 38,	// PP授权参数错误
	RC_LOGIN_Token_Check_Result_PP_User_NotLogin	= 39,	// PP用户没有登录的Session
	RC_LOGIN_Token_Check_Result_PP_Net_Busy	= 40,	// PP网络繁忙
	RC_LOGIN_Token_Check_Result_HaiMa_Failed	= 41,	// HaiMa授权失败
	RC_LOGIN_Token_Check_Result_HaiMa_Success	= 42,	// 海马授权成功
}
