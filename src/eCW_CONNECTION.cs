/// <summary>
/// Byte message codes for the connection category: an order-serial SYN and its ACK.
/// </summary>
public enum eCW_CONNECTION : byte
{
	CW_CONNECTION_GETORDERSERIAL_SYN	= 0,
	CW_CONNECTION_GETORDERSERIAL_ACK	= 1,
}
