/// <summary>
/// Where a chat enters from: none, or one of four corners.
/// </summary>
public enum eChatEnterType
{
    None,
    LeftUp,
    RightUp,
    LeftBottom,
    RightBottom,
}
