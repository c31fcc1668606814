/// <summary>
/// Byte-sized payment message codes, holding a single code at zero.
/// </summary>
public enum eCG_PAY_PROTOCOL : byte
{
	CG_PAY_PAYDELIVERGOODS_CMD	= 0,
}
