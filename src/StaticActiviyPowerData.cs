/// <summary>
///static_power体力活动
///</summary>
public class StaticActiviyPowerData
{
    [ColumnKeyMatachingAttribute]
    [ColumnMatachingAttribute(new string[] { "id" })]
    public int id;//ID

    /// <summary>
    /// Name and description are int here as well, so they hold numbers, not text.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "活动名称" })]
    public int actName;//活动名称

    [ColumnMatachingAttribute(new string[] { "活动描述" })]
    public int actDescription;//活动描述

    /// <summary>
    /// All four time fields are strings, forming two start/end windows. Nothing in this class
    /// parses them or checks that a start comes before its end.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "开始时间1" })]
    public string startTime1;//开始时间1

    [ColumnMatachingAttribute(new string[] { "结束时间1" })]
    public string endTime1;//结束时间1

    [ColumnMatachingAttribute(new string[] { "开始时间2" })]
    public string startTime2;//开始时间2

    [ColumnMatachingAttribute(new string[] { "结束时间2" })]
    public string endTime2;//结束时间2

    /// <summary>
    /// The header reads 奖励类型1, word order different from the 奖励1类型 used by the other two activity
    /// tables, and this table has only one reward slot.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "奖励类型1" })]
    public int rewardType1;//奖励类型1

    [ColumnMatachingAttribute(new string[] { "奖励1id" })]
    public int rewardId1;//奖励1 ID

    [ColumnMatachingAttribute(new string[] { "奖励1数量" })]
    public int rewardNum1;//奖励1数量

    [ColumnMatachingAttribute(new string[] { "条目描述" })]
    public int enrtyDescription;//条目描述

    [ColumnMatachingAttribute(new string[] { "图标ID" })]
    public int iconId;//图标ID

    [ColumnMatachingAttribute(new string[] { "图标背景1" })]
    public int iconBack1;//图标背景1

    [ColumnMatachingAttribute(new string[] { "图标背景2" })]
    public int iconBack2;//图标背景2

    /// <summary>
    /// This column shares its header with bg_Color in StaticActiviyECSpendData and iconBack3 in
    /// StaticActiviyRMBSSpendData, and it is a string in all three.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "活动背景" })]
    public string entryBack;//活动背景id

    /// <summary>
    /// titleIcon, acHot, detailLabel and downType repeat the trailing columns of the other activity
    /// tables under the same field names.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "活动推荐" })]
    public int titleIcon;//是否推荐的角标

    [ColumnMatachingAttribute(new string[] { "活动热度" })]
    public int acHot;//是否热门活动的角标

    [ColumnMatachingAttribute(new string[] { "详细描述" })]
    public int detailLabel;//详细描述的图片id

    [ColumnMatachingAttribute(new string[] { "下拉分类" })]
    public int downType;//点下拉列表的分类
}
