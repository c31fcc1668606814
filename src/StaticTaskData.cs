/// <summary>
/// A daily task (taskType 1), an achievement (2) or a recruit condition (3), with two rewards.
/// </summary>
public class StaticTaskData
{
    /// <summary>
    /// Reward type codes, the same numbers as the server's reward types.
    /// </summary>
    public enum rewardType { Gold = 1, Cost, Strength, Item }

    [ColumnKeyMatachingAttribute]
    [ColumnMatachingAttribute("taskId")]
    public int taskId;

    [ColumnMatachingAttribute("taskType")]
    public int taskType;

    [ColumnMatachingAttribute("taskName")]
    public string taskName;

    [ColumnMatachingAttribute("description")]
    public string description;

    [ColumnMatachingAttribute("preTaskId")]
    public int preTaskId;

    /// <summary>
    /// The server's task condition: TaskConstant type, id (0 = any), behaviour and value.
    /// </summary>
    [ColumnMatachingAttribute("conditionType")]
    public int conditionType;
    [ColumnMatachingAttribute("conditionId")]
    public int conditionId;
    [ColumnMatachingAttribute("conditionBehaviour")]
    public int conditionBehaviour;
    [ColumnMatachingAttribute("conditionValue")]
    public int conditionValue;

    [ColumnMatachingAttribute("rewardType1")]
    public int rewardType1;
    [ColumnMatachingAttribute("rewardId1")]
    public int rewardId1;
    [ColumnMatachingAttribute("rewardNum1")]
    public int rewardNum1;

    [ColumnMatachingAttribute("rewardType2")]
    public int rewardType2;
    [ColumnMatachingAttribute("rewardId2")]
    public int rewardId2;
    [ColumnMatachingAttribute("rewardNum2")]
    public int rewardNum2;
}
