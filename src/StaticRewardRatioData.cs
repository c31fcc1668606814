/// <summary>
///static_reward_ratio元宝对应奖励
///</summary>
public class StaticRewardRatioData
{
    /// <summary>
    /// Each row pairs one exact amount with a reward type and count. The class holds no ranges
    /// between amounts.
    /// </summary>
    [ColumnKeyMatachingAttribute]
    [ColumnMatachingAttribute(new string[] { "id" })]
    public int id;//元宝数

    [ColumnMatachingAttribute(new string[] { "numType" })]
    public int numType;//奖励类型

    [ColumnMatachingAttribute(new string[] { "num" })]
    public int num;//奖励数量
}
