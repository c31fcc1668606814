/// <summary>
/// Byte-sized mail message codes. Each SYN code is followed by its ACK at the next value;
/// delete-one also has a NAK, and new mail is a CMD with a NAK.
/// </summary>
public enum eCG_MAIL_PROTOCOL : byte
{
	CG_MAIL_TITLELIST_QUERY_SYN	= 0,
	CG_MAIL_TITLELIST_QUERY_ACK	= 1,
	CG_MAIL_OPENONEMAIL_SYN	= 2,
	CG_MAIL_OPENONEMAIL_ACK	= 3,
	CG_MAIL_NEWONEMAIL_CMD	= 4,
	CG_MAIL_NEWONEMAIL_NAK	= 5,
	CG_MAIL_GIVEPRIZE_SYN	= 6,
	CG_MAIL_GIVEPRIZE_ACK	= 7,
	CG_MAIL_DELETEONEMAIL_SYN	= 8,
	CG_MAIL_DELETEONEMAIL_ACK	= 9,
	CG_MAIL_DELETEONEMAIL_NAK	= 10,
	CG_MAIL_DELETEALLMAIL_SYN	= 11,
	CG_MAIL_DELETEALLMAIL_ACK	= 12,
}
