/*
 * Holds one row of an activity table, with one public field per column and no behaviour of its
 * own. Each field carries a ColumnMatachingAttribute with a single string, and id also carries
 * ColumnKeyMatachingAttribute. Every field except bg_Color is int, so the name and description
 * columns hold numbers rather than text.
 */
using UnityEngine;

/// <summary>
///static_spend消耗元宝活动
///</summary>
public class StaticActiviyECSpendData
{
    [ColumnKeyMatachingAttribute]
    [ColumnMatachingAttribute(new string[] { "id" })]
    public int id;//ID

    /// <summary>
    /// This is declared int even though the header says name, so only a number fits here, not the
    /// name itself.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "活动名称" })]
    public int actName;//活动名称

    [ColumnMatachingAttribute(new string[] { "活动描述" })]
    public int actDescription;//活动描述

    /// <summary>
    /// These four fields make up the spend condition: type, ID, behaviour and quantity. The next
    /// activity tables use the same layout.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "条件类型" })]
    public int conditionType;//条件类型

    [ColumnMatachingAttribute(new string[] { "条件ID" })]
    public int conditionId;//条件ID

    [ColumnMatachingAttribute(new string[] { "条件行为" })]
    public int conditionBehaviour;//条件行为

    [ColumnMatachingAttribute(new string[] { "条件数量" })]
    public int conditionValue;//条件数量

    /// <summary>
    /// This is a plain int, and the class gives it no unit or time format.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "刷新时间" })]
    public int refreshTime;//刷新时间

    /// <summary>
    /// Two reward slots follow, and each slot is a type, an id and a count in that order.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "奖励1类型" })]
    public int rewardType1;//奖励1类型

    [ColumnMatachingAttribute(new string[] { "奖励1id" })]
    public int rewardId1;//奖励1ID

    [ColumnMatachingAttribute(new string[] { "奖励1数量" })]
    public int rewardNum1;//奖励1数量

    [ColumnMatachingAttribute(new string[] { "奖励2类型" })]
    public int rewardType2;//奖励2类型

    [ColumnMatachingAttribute(new string[] { "奖励2id" })]
    public int rewardId2;//奖励2ID

    [ColumnMatachingAttribute(new string[] { "奖励2数量" })]
    public int rewardNum2;//奖励2数量

    /// <summary>
    /// Like actName and actDescription, this description is an int, not text.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "条目描述" })]
    public int entryDescription;//条目描述

    [ColumnMatachingAttribute(new string[] { "图标ID" })]
    public int iconId;//图标ID

    [ColumnMatachingAttribute(new string[] { "图标背景1" })]
    public int iconBack1;//图标背景1

    [ColumnMatachingAttribute(new string[] { "图标背景2" })]
    public int iconBack2;//图标背景2

    /// <summary>
    /// This is the only string field in the class, so non-numeric text fits here, unlike the int
    /// fields.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "活动背景" })]
    public string bg_Color;//活动背景id

    /// <summary>
    /// This and acHot are ints that the existing comments describe as badge flags, and the class
    /// sets no allowed range.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "活动推荐" })]
    public int titleIcon;//是否推荐的角标

    [ColumnMatachingAttribute(new string[] { "活动热度" })]
    public int acHot;//是否热门活动的角标

    [ColumnMatachingAttribute(new string[] { "详细描述" })]
    public int detailLabel;//详细描述的图片id

    /// <summary>
    /// This is the last column in the class; the same header ends the other two activity tables.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "下拉分类" })]
    public int downType;//点下拉列表的分类
}
