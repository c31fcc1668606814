/// <summary>
/// Failure codes for reinforcement use; one means fewer than half the cards are deployed.
/// </summary>
public enum eREINFORCEMENTS_RESULTCODE
{
	RC_REINFORCEMENTS_FAILE	= 0,	// 使用嗜魂增援失败
	RC_WeiWangREINFORCEMENTS_FAILE	= 1,	// 至少有一半的卡上阵才能使用嗜魂增援
}
