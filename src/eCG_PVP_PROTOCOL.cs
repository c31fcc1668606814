/// <summary>
/// Byte-sized PVP message codes in groups of SYN, ACK and NAK on consecutive values, so each ACK is
/// its SYN plus one. Ending a battle is the one group without a NAK.
/// </summary>
public enum eCG_PVP_PROTOCOL : byte
{
	CG_PVP_QUERYLIST_SYN	= 0,
	CG_PVP_QUERYLIST_ACK	= 1,
	CG_PVP_QUERYLIST_NAK	= 2,
	CG_PVP_CHOOSEENEMY_SYN	= 3,
	CG_PVP_CHOOSEENEMY_ACK	= 4,
	CG_PVP_CHOOSEENEMY_NAK	= 5,
	CG_PVP_OVERBATTLE_SYN	= 6,
	CG_PVP_OVERBATTLE_ACK	= 7,
	CG_PVP_BUYCOUNT_SYN	= 8,
	CG_PVP_BUYCOUNT_ACK	= 9,
	CG_PVP_BUYCOUNT_NAK	= 10,
	CG_PVP_CHANGE_PLAYER_PVP_BATTLEARRAY_SYN	= 11,
	CG_PVP_CHANGE_PLAYER_PVP_BATTLEARRAY_ACK	= 12,
	CG_PVP_CHANGE_PLAYER_PVP_BATTLEARRAY_NAK	= 13,
	CG_PVP_PVP_RANKING_SYN	= 14,
	CG_PVP_PVP_RANKING_ACK	= 15,
	CG_PVP_PVP_RANKING_NAK	= 16,
}
