/// <summary>
/// Byte-sized codes for mixed features such as recharge, exploring, rankings and novice steps. Each
/// SYN is followed by its ACK, exploring also has a NAK, and CMD codes stand alone.
/// </summary>
public enum eCG_OTHER_PROTOCOL : byte
{
	CG_OTHER_RECHARGE_SYN	= 0,
	CG_OTHER_RECHARGE_ACK	= 1,
	CG_OTHER_EXPLORE_SYN	= 2,
	CG_OTHER_EXPLORE_ACK	= 3,
	CG_OTHER_EXPLORE_NAK	= 4,
	CG_OTHER_RANKINGLIST_SYN	= 5,
	CG_OTHER_RANKINGLIST_ACK	= 6,
	CG_OTHER_SSYSNOTIFY_CMD	= 7,
	CG_OTHER_NEWDAYUPDATE_CMD	= 8,
	CG_OTHER_NOVICESTEP_SYN	= 9,
	CG_OTHER_NOVICESTEP_ACK	= 10,
	CG_OTHER_GETORDERSERIAL_SYN	= 11,
	CG_OTHER_GETORDERSERIAL_ACK	= 12,
	CG_OTHER_PAYDELIVERGOODS_CMD	= 13,
	CG_OTHER_PLAYERINITOVER_CMD	= 14,
}
