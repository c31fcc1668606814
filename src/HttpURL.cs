/// <summary>
/// Holds relative request paths in "module/action" form, grouped by server module: game,
/// rewardAction, month, mall, buff, player, test, vip, rolestore, task, signin and rank. Every path
/// is a compile-time constant except one static string field, which starts as null until something
/// assigns it.
/// </summary>
public class HttpURL
{
	public const string rookieCal="game/getRookiePackage";
	public const string getAllCards="game/getAllCards";
	public const string getStarReward="game/getStarReward";
	public const string getRewardCard="game/getRewardCard";
	public const string startGameScene="game/startGameScene";
	/// <summary>
	/// Each activity Info query pairs with a Reward claim for the same category: power, EC spend or
	/// RMB spend.
	/// </summary>
	public const string getActivityPowerInfo="rewardAction/getPowerInfo";
	public const string getAcitvityECSpendInfo="rewardAction/getECInfo";
	public const string getActivityRMBSpendInfo="rewardAction/getRMBInfo";
	public const string getPowerReward="rewardAction/getPowerReward";
	public const string getECSpendReward="rewardAction/getECSpendReward";
	public const string getRMBSpendReward="rewardAction/getRMBSpendReward";
	public const string getMonthCardInfo="month/getMonthCardInfo";
	public const string getMonthCardRewad="month/getMonthCardReward";
	/// <summary>
	/// Mall purchases cover reborn, RMB packages and month cards, while buyRandomBuff sits under
	/// the buff module instead.
	/// </summary>
	public const string buyReBorn = "mall/buyReBorn";
	public const string buyPackageByRMB = "mall/buyByRMB";
	public const string buyMonthCard = "mall/buyMonthCard";
	public const string buyRandomBuff = "buff/buyRandom";


	/// <summary>
	/// These are the core match paths under game/, kept apart from the earlier game/ entries such
	/// as startGameScene.
	/// </summary>
	public const string startGame = "game/start";
	public const string sceneCaculation = "game/sceneCal";
	public const string gameCaculation = "game/gameCal";

	//登陆
	public const string loginURL = "player/login";
	//注册
	public const string registerURL = "player/register";
	//角色升级
	public const string levelUpURL = "test/levelUp";
	//技能升级
	public const string starUpURL = "test/starUp";
	//更新昵称
	public const string nickNameURL = "player/updateNickName";
	//商城列表
	public const string mallInfo = "mall/getMallInfo";
	//商城购买
	public const string mallBuy = "mall/buy";
	//购买buff
	public const string buyBuff = "buff/buyBuff";
	//物品售卖
	public const string itemSell = "test1/sellItem";
	//vip信息
	public const string vipInfo="vip/getInfos";
	//vip领取礼物
	public const string vipPackage = "vip/get";

	//角色购买
	public const string roleBuy="rolestore/recruit";
	
	//任务信息
	public const string taskInfo="task/getInfos";
	//任务领取
	public const string taskGet="task/get";
	
	//签到
	public const string SignInInfo="signin/returnSignInfo";
	/// <summary>
	/// Both sign-in actions share the signin module with SignInInfo, which reads sign-in state
	/// through returnSignInfo.
	/// </summary>
	public const string SignIn="signin/signIn";
	public const string SignInAdd="signin/signInAdd";
	//排行榜
	public const string showRanking="rank/showRank";
	//充值
	public const string recharge= "mall/charge";
	//升级所有英雄
	public const string levelAll = "test/levelAll";
	//请求URL
	public static string emptyURL;
}
