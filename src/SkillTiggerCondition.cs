/// <summary>
/// Per-object state of the passive skill triggers: the attacks counted for Attack5.
/// </summary>
public class SkillTiggerCondition
{
    public ObjectBase owner;
    public int attackCount;

    public SkillTiggerCondition(ObjectBase _owner)
    {
        owner = _owner;
    }
}
