/*
 * Reads one chat line from a shared DataRow. It takes four cells in order: role id, enter type,
 * chat type and the raw content text.
 */
using UnityEngine;

public class StaticChatPart
{
    public int RoleId;
    public eChatEnterType EnterType;
    public eChatType ChatType;
    public string Content;

    public StaticChatPart(DataRow _data)
    {
        RoleId = _data.Pull(RoleId);
        // EnterType is boxed only so Enum.Parse knows the enum type, and the result is cast back;
        // a name or a number both parse.
        EnterType = (eChatEnterType)_data.Pull(EnterType);
        ChatType = (eChatType)_data.Pull(ChatType);
        Content = _data.Pull();
    }
}
