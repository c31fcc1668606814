/// <summary>
///static_prop道具表
///</summary>
public class StaticPropData
{
    /// <summary>
    /// This is the row key, matched on the Propid header.
    /// </summary>
    [ColumnKeyMatachingAttribute]
    [ColumnMatachingAttribute(new string[] { "Propid" })]
    public int n_PropID;//Propid

    /// <summary>
    /// The prop name is a string, so it holds the text directly.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "Prop名称" })]
    public string str_PropName;//Prop名称

    [ColumnMatachingAttribute(new string[] { "模型资源ID" })]
    public int n_MondelID;//模型资源ID

    /// <summary>
    /// This is a ushort, so type values run from 0 to 65535.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "Prop类型" })]
    public ushort e_PropType;//节点类型

    /// <summary>
    /// Three effect ids follow, for collision, ongoing and fade-out, numbered 0 to 2 in the field
    /// names.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "碰撞特效" })]
    public int n_EffectID_0;//碰撞特效

    [ColumnMatachingAttribute(new string[] { "持续特效" })]
    public int n_EffectID_1;//持续特效

    [ColumnMatachingAttribute(new string[] { "消散特效" })]
    public int n_EffectID_2;//消散特效

    /// <summary>
    /// The time is a plain int, and the class gives no unit.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "时间" })]
    public int n_TimeInfo;//时间

    /// <summary>
    /// The header says 技能1, but this table has only one skill field.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "技能1" })]
    public int n_SkillID;//技能id

    /// <summary>
    /// The two generic parameters are ints, and the class gives them no fixed meaning.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "参数1" })]
    public int param01;//参数1

    [ColumnMatachingAttribute(new string[] { "参数2" })]
    public int param02;//参数2
}
