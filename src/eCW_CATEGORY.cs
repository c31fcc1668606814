/// <summary>
/// Byte category codes starting at 100, with CW_MAX one past the last.
/// </summary>
public enum eCW_CATEGORY : byte
{
	CW_CONNECTION	= 100,
	CW_MAX	= 101,
}
