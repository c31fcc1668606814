/// <summary>
/// Kind of chat speaker: none, a role or a monster.
/// </summary>
public enum eChatType
{
    None,
    Role,
    Monster,
}
