/// <summary>
///static_npcnpc/怪物静态表
///</summary>
public class StaticNpcData
{
    /// <summary>
    /// This is the row key, matched on the NPCid header.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "NPCid" })]
    [ColumnKeyMatachingAttribute]
    public int n_NpcID;//NPCid

    /// <summary>
    /// The name is a string and holds the text directly, unlike the id fields around it.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "NPC名称" })]
    public string str_name;//NPC名称

    [ColumnMatachingAttribute(new string[] { "图片ID" })]
    public int n_PicID;//图片ID

    [ColumnMatachingAttribute(new string[] { "模型资源ID" })]
    public int n_mondelID;//模型资源ID

    /// <summary>
    /// This is a ushort, so type values run from 0 to 65535.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "怪物类型" })]
    public ushort npcType;//怪物类型

    /// <summary>
    /// There are five separate hit point values, numbered 0 to 4 in both headers and field names.
    /// Nothing in the class chooses between them.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "血量0" })]
    public int n_hp_0;//血量0

    [ColumnMatachingAttribute(new string[] { "血量1" })]
    public int n_hp_1;//血量1

    [ColumnMatachingAttribute(new string[] { "血量2" })]
    public int n_hp_2;//血量2

    [ColumnMatachingAttribute(new string[] { "血量3" })]
    public int n_hp_3;//血量3

    [ColumnMatachingAttribute(new string[] { "血量4" })]
    public int n_hp_4;//血量4

    /// <summary>
    /// A single attack value. The coefficient fields further down are separate floats.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "攻击力" })]
    public int n_atk;//攻击力

    /// <summary>
    /// This is a byte, so the range value must fall between 0 and 255.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "入场范围" })]
    public byte b_inMapRange;//入场范围

    [ColumnMatachingAttribute(new string[] { "入场动作ID" })]
    public int inMapActId;//入场动作ID

    /// <summary>
    /// The pair numbered 2, a byte range and a ushort behaviour, comes before the unnumbered pair.
    /// Its fields are named admission, and the unnumbered pair's fields are named alert.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "警戒范围2" })]
    public byte b_admissionRange;//警戒范围2

    [ColumnMatachingAttribute(new string[] { "警戒行为2" })]
    public ushort npcBehaviour_admission;//警戒行为2

    [ColumnMatachingAttribute(new string[] { "警戒范围" })]
    public byte b_alertRange;//警戒范围

    [ColumnMatachingAttribute(new string[] { "警戒行为" })]
    public ushort npcBehaviour_alert;//警戒行为

    /// <summary>
    /// The attack range is also a byte, limited to 0 to 255 like the other ranges.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "怪物攻击范围" })]
    public byte b_atkRange;//怪物攻击范围

    [ColumnMatachingAttribute(new string[] { "击杀得分" })]
    public int n_killScore;//击杀得分

    /// <summary>
    /// The drop id is an int, and the class does not check it against any table.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "掉落" })]
    public int n_Drop_id;//掉落id

    /// <summary>
    /// There are six skill columns, with headers numbered 1 to 6 and fields numbered 0 to 5.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "技能1" })]
    public int n_skill_0;//technic_id1

    [ColumnMatachingAttribute(new string[] { "技能2" })]
    public int n_skill_1;//technic_id2

    [ColumnMatachingAttribute(new string[] { "技能3" })]
    public int n_skill_2;//technic_id3

    [ColumnMatachingAttribute(new string[] { "技能4" })]
    public int n_skill_3;//technic_id4

    [ColumnMatachingAttribute(new string[] { "技能5" })]
    public int n_skill_4;//technic_id5

    [ColumnMatachingAttribute(new string[] { "技能6" })]
    public int n_skill_5;//technic_id6

    /// <summary>
    /// The death columns run 死亡动作1, 死亡特效1, then 死亡动作3 to 7, so there is no 死亡动作2. The fields are
    /// numbered 0 to 6, with the effect in slot 1.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "死亡动作1" })]
    public int n_dead_actID_0;//死亡动作1

    [ColumnMatachingAttribute(new string[] { "死亡特效1" })]
    public int n_dead_EffectID_1;//死亡特效1

    [ColumnMatachingAttribute(new string[] { "死亡动作3" })]
    public int n_dead_actID_2;//死亡动作3

    [ColumnMatachingAttribute(new string[] { "死亡动作4" })]
    public int n_dead_actID_3;//死亡动作4

    [ColumnMatachingAttribute(new string[] { "死亡动作5" })]
    public int n_dead_actID_4;//死亡动作5

    [ColumnMatachingAttribute(new string[] { "死亡动作6" })]
    public int n_dead_actID_5;//死亡动作6

    [ColumnMatachingAttribute(new string[] { "死亡动作7" })]
    public int n_dead_actID_6;//死亡动作7

    /// <summary>
    /// Idle, hit, walk, run and attack each have a single action id, all ints.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "待机动作ID" })]
    public int n_idel_actID;//待机动作ID

    [ColumnMatachingAttribute(new string[] { "受击动作ID" })]
    public int n_hit_actID;//受击动作ID

    [ColumnMatachingAttribute(new string[] { "行走动作ID" })]
    public int n_walk_actID;//行走动作ID

    [ColumnMatachingAttribute(new string[] { "奔跑动作ID" })]
    public int n_run_actID;//奔跑动作ID

    [ColumnMatachingAttribute(new string[] { "攻击动作ID" })]
    public int n_atk_actID;//攻击动作ID

    /// <summary>
    /// The two generic parameters are ints, and the class gives no unit for the time noted in the
    /// comment.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "参数1" })]
    public int n_Param01;//死亡表现的时间

    [ColumnMatachingAttribute(new string[] { "参数2" })]
    public int n_Param02;//参数2

    /// <summary>
    /// These are the only float fields in this table, so coefficients, direction and scale can hold
    /// fractions.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "血量系数" })]
    public float hp_Coefficient;//血量系数

    [ColumnMatachingAttribute(new string[] { "攻击系数" })]
    public float atk_Coefficient;//攻击系数

    [ColumnMatachingAttribute(new string[] { "碰撞伤害系数" })]
    public float trigger_Coefficient;//碰撞伤害系数

    /// <summary>
    /// The direction is a float, and the class does not say whether it is in degrees or radians.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "怪物方向" })]
    public float rotate;//怪物方向

    [ColumnMatachingAttribute(new string[] { "引导缩放比" })]
    public float scaleRate;//4,0.8670000|1,0.9999940|2,1.1329900|3,1.2660000南瓜,蘑菇,三只猪,老鼠与猫原缩放比
}
