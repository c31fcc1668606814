/*
 * Reads a conversation row: the id, a part count, and then that many chat parts. Each part takes
 * the next four cells from the same DataRow.
 */
using UnityEngine;

public class StaticConversitionData
{
    public int ID;
    public int ConCount;
    public StaticChatPart[] ChatPart;

    public StaticConversitionData(DataRow _data)
    {
        ID = _data.Pull(ID);
        ConCount = _data.Pull(ConCount);
        ChatPart = new StaticChatPart[ConCount];
        // Each StaticChatPart advances the shared row, so the parts must appear back to back with
        // no cells between them.
        for (int i = 0; i < ConCount; ++i)
        {
            ChatPart[i] = new StaticChatPart(_data);
        }
    }
}
