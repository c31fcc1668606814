///<summary>
///Static_Battle_Reward副本奖励表
///</summary>
public class StaticBattleRewardData
{
    /// <summary>
    /// This is the row key. The reward group is a separate column, groupId.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "id" })]
    [ColumnKeyMatachingAttribute]
    public int id;

    [ColumnMatachingAttribute(new string[] { "奖励组id" })]
    public int groupId;

    /// <summary>
    /// The condition is a type with lower and upper bounds and a rate. This class does not say
    /// whether the bounds are inclusive or what scale the rate uses.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "奖励条件" })]
    public int rewardCondition;

    [ColumnMatachingAttribute(new string[] { "条件下限" })]
    public int conditionDown;

    [ColumnMatachingAttribute(new string[] { "条件上限" })]
    public int conditionUp;

    /// <summary>
    /// Every rate here is an int, so each one is a whole number with no fraction.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "条件概率" })]
    public int conditionRate;

    /// <summary>
    /// Five reward slots follow. Each slot is type, id, amount and rate in that order, stored as
    /// separate fields rather than an array.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "奖励1类型" })]
    public int reward1Type;

    [ColumnMatachingAttribute(new string[] { "奖励1id" })]
    public int reward1Id;

    [ColumnMatachingAttribute(new string[] { "奖励1数量" })]
    public int reward1Amount;

    [ColumnMatachingAttribute(new string[] { "奖励1概率" })]
    public int reward1Rate;

    /// <summary>
    /// The second slot repeats the first slot's four columns with the header number raised by one.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "奖励2类型" })]
    public int reward2Type;

    [ColumnMatachingAttribute(new string[] { "奖励2id" })]
    public int reward2Id;

    [ColumnMatachingAttribute(new string[] { "奖励2数量" })]
    public int reward2Amount;

    [ColumnMatachingAttribute(new string[] { "奖励2概率" })]
    public int reward2Rate;

    /// <summary>
    /// Slots 3 to 5 follow the same pattern; a row that uses fewer slots still carries all twenty
    /// reward fields.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "奖励3类型" })]
    public int reward3Type;

    [ColumnMatachingAttribute(new string[] { "奖励3id" })]
    public int reward3Id;

    [ColumnMatachingAttribute(new string[] { "奖励3数量" })]
    public int reward3Amount;

    [ColumnMatachingAttribute(new string[] { "奖励3概率" })]
    public int reward3Rate;

    [ColumnMatachingAttribute(new string[] { "奖励4类型" })]
    public int reward4Type;

    [ColumnMatachingAttribute(new string[] { "奖励4id" })]
    public int reward4Id;

    [ColumnMatachingAttribute(new string[] { "奖励4数量" })]
    public int reward4Amount;

    [ColumnMatachingAttribute(new string[] { "奖励4概率" })]
    public int reward4Rate;

    [ColumnMatachingAttribute(new string[] { "奖励5类型" })]
    public int reward5Type;

    [ColumnMatachingAttribute(new string[] { "奖励5id" })]
    public int reward5Id;

    [ColumnMatachingAttribute(new string[] { "奖励5数量" })]
    public int reward5Amount;

    [ColumnMatachingAttribute(new string[] { "奖励5概率" })]
    public int reward5Rate;
}
