///<summary>
///Static_Battle_Scene关卡组织表
///</summary>
public class StaticBattleSceneData
{
    /// <summary>
    /// This is the row key. name and description below are strings, unlike most of the fields that
    /// follow.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "id" })]
    [ColumnKeyMatachingAttribute]
    public int id;

    [ColumnMatachingAttribute(new string[] { "名称" })]
    public string name;

    /// <summary>
    /// This general type is separate from battleSceneTyoe further down, and both are ints.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "类型" })]
    public int type;

    [ColumnMatachingAttribute(new string[] { "关卡说明" })]
    public string description;

    /// <summary>
    /// The header marks this as the preceding level's id. The class does not check that such a row
    /// exists.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "前置关卡id" })]
    public int preSceneId;

    /// <summary>
    /// Each star tier has five columns: condition type, ID, behaviour, number and description. The
    /// description is an int, not text.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "1星条件类型" })]
    public int oneStarCoditionType;

    [ColumnMatachingAttribute(new string[] { "1星条件ID" })]
    public int oneStarConditionId;

    [ColumnMatachingAttribute(new string[] { "1星条件行为" })]
    public int oneStarConditionBehaviour;

    [ColumnMatachingAttribute(new string[] { "1星条件数量" })]
    public int oneStarConditionNumber;

    [ColumnMatachingAttribute(new string[] { "1星描述" })]
    public int oneStarDescription;

    /// <summary>
    /// The second tier repeats the first tier's five columns under the prefix 2星.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "2星条件类型" })]
    public int twoStarCoditionType;

    [ColumnMatachingAttribute(new string[] { "2星条件ID" })]
    public int twoStarConditionId;

    [ColumnMatachingAttribute(new string[] { "2星条件行为" })]
    public int twoStarConditionBehaviour;

    [ColumnMatachingAttribute(new string[] { "2星条件数量" })]
    public int twoStarConditionNumber;

    [ColumnMatachingAttribute(new string[] { "2星描述" })]
    public int twoStarDescription;

    /// <summary>
    /// The third tier has the same five columns, with one reward id just after it.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "3星条件类型" })]
    public int threeStarCoditionType;

    [ColumnMatachingAttribute(new string[] { "3星条件ID" })]
    public int threeStarConditionId;

    [ColumnMatachingAttribute(new string[] { "3星条件行为" })]
    public int threeStarConditionBehaviour;

    [ColumnMatachingAttribute(new string[] { "3星条件数量" })]
    public int threeStarConditionNumber;

    [ColumnMatachingAttribute(new string[] { "3星描述" })]
    public int threeStarDescription;

    [ColumnMatachingAttribute(new string[] { "三星奖励id" })]
    public int threeStarRewardId;

    /// <summary>
    /// These are the lower and upper bounds of a reward id range. The vip pair below uses the same
    /// shape for extra rewards.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "奖励id下限" })]
    public int rewardIdDown;

    [ColumnMatachingAttribute(new string[] { "奖励id上限" })]
    public int rewardIdUp;

    [ColumnMatachingAttribute(new string[] { "vip奖励下限" })]
    public int vipExtraRewardDown;

    [ColumnMatachingAttribute(new string[] { "vip奖励上限" })]
    public int vipExtraRewardUp;

    /// <summary>
    /// The monster group and road group are plain int ids, and the class does not check them.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "怪物组id" })]
    public int monsterGroup;

    [ColumnMatachingAttribute(new string[] { "路段组id" })]
    public int roadGroup;

    [ColumnMatachingAttribute(new string[] { "难度系数" })]
    public int difficulty;

    /// <summary>
    /// The header names the cost of a one-tap collect. The field name says GetAllCards, and the
    /// value is a single int.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "一键获取消耗" })]
    public int costGetAllCards;

    [ColumnMatachingAttribute(new string[] { "剧情关卡类型" })]
    public int battleSceneTyoe;

    /// <summary>
    /// These icon columns are ints, so each holds a number rather than a resource name.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "关卡背景icon" })]
    public int battleIcon;

    [ColumnMatachingAttribute(new string[] { "关卡信息背景icon" })]
    public int battlInfoIcon;

    /// <summary>
    /// There are three reward icons, numbered 01 to 03 in the field names and 1 to 3 in the
    /// headers.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "奖励icon1" })]
    public int rewardIcon01;

    [ColumnMatachingAttribute(new string[] { "奖励icon2" })]
    public int rewardIcon02;

    [ColumnMatachingAttribute(new string[] { "奖励icon3" })]
    public int rewardIcon03;

    /// <summary>
    /// Scenes and transition waves alternate: scene 1, wave 1, scene 2, wave 2, scene 3. That gives
    /// three scene fields and two wave fields.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "场景1枚举" })]
    public int sceneId1;

    [ColumnMatachingAttribute(new string[] { "过渡路段出现波数1" })]
    public int transitionWave1;

    [ColumnMatachingAttribute(new string[] { "场景2枚举" })]
    public int sceneId2;

    [ColumnMatachingAttribute(new string[] { "过渡路段出现波数2" })]
    public int transitionWave2;

    [ColumnMatachingAttribute(new string[] { "场景3枚举" })]
    public int sceneId3;
}
