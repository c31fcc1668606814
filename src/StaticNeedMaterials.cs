/*
 * Stores one material requirement: an id key, an operation type, a next-level value and up to five
 * material and count pairs. The headers are generic numbered parameters, so only the field names
 * carry their meaning. Parameter 1 is NextLevel, and parameters 2 to 11 alternate between material
 * id and count.
 */
using UnityEngine;

/// <summary>
///static_need_materials静态材料需求配置表，用于对某物品进行强化，升级， 镶嵌材料的配置
///</summary>
public class StaticNeedMaterials
{
    [ColumnKeyMatachingAttribute]
    [ColumnMatachingAttribute(new string[] { "id" })]
    public int ID;//id

    /// <summary>
    /// The operation type is a single int, and the class lists no allowed values.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "类型" })]
    public int OperationType;//类型

    [ColumnMatachingAttribute(new string[] { "参数1" })]
    public int NextLevel;//参数1

    /// <summary>
    /// For example, 参数2 and 参数3 form the first pair, and 参数10 and 参数11 form the fifth.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "参数2" })]
    public int Material01;//参数2

    [ColumnMatachingAttribute(new string[] { "参数3" })]
    public int MaterialCount01;//参数3

    [ColumnMatachingAttribute(new string[] { "参数4" })]
    public int Material02;//参数4

    [ColumnMatachingAttribute(new string[] { "参数5" })]
    public int MaterialCount02;//参数5

    [ColumnMatachingAttribute(new string[] { "参数6" })]
    public int Material03;//参数6

    /// <summary>
    /// The third pair takes parameters 6 and 7, and the fourth takes parameters 8 and 9.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "参数7" })]
    public int MaterialCount03;//参数7

    [ColumnMatachingAttribute(new string[] { "参数8" })]
    public int Material04;//参数8

    [ColumnMatachingAttribute(new string[] { "参数9" })]
    public int MaterialCount04;//参数9

    [ColumnMatachingAttribute(new string[] { "参数10" })]
    public int Material05;//参数10

    [ColumnMatachingAttribute(new string[] { "参数11" })]
    public int MaterialCount05;//参数11
}
