/*
 * Reads one skill row from a DataRow in strict column order. The fixed fields come first, then a
 * count and that many property blocks. Each Pull call consumes the next cell, so the statements
 * must follow the sheet's columns exactly. Reordering, adding or removing a line shifts every
 * later value.
 */
using UnityEngine;

/// <summary>
/// Skill by position: id, name, introduction, icon, CD (ms), release speed, release chance, the
/// four weapon-level skill ids, a count, then that many properties of 23 cells each.
/// </summary>
public class StaticSkillData
{
    public int n_skillID;
    public string str_skillName;
    public string str_skillIntroduce;
    public int n_skillIcon;
    public int s_skillCD;
    public float n_skillReleaseSpeed;
    public float n_skillReleaseOpportunity;
    /// <summary>
    /// Read by name through reflection (Role), so they must stay public int fields.
    /// </summary>
    public int Lv1_skillid;
    public int Lv2_skillid;
    public int Lv3_skillid;
    public int Lv4_skillid;
    /// <summary>
    /// This count sets how many property blocks follow. A count of 0 gives an empty array, and a
    /// negative count throws when the array is allocated.
    /// </summary>
    public int s_skillBaseCount;
    public StaticSkillProperty[] skillBasePropertys;

    public StaticSkillData(DataRow _data)
    {
        // Passing the field itself selects the typed Pull overload. The two string fields use the
        // parameterless Pull.
        n_skillID = _data.Pull(n_skillID);
        str_skillName = _data.Pull();
        str_skillIntroduce = _data.Pull();
        n_skillIcon = _data.Pull(n_skillIcon);
        s_skillCD = _data.Pull(s_skillCD);
        n_skillReleaseSpeed = _data.Pull(n_skillReleaseSpeed);
        n_skillReleaseOpportunity = _data.Pull(n_skillReleaseOpportunity);
        Lv1_skillid = _data.Pull(Lv1_skillid);
        Lv2_skillid = _data.Pull(Lv2_skillid);
        Lv3_skillid = _data.Pull(Lv3_skillid);
        Lv4_skillid = _data.Pull(Lv4_skillid);
        s_skillBaseCount = _data.Pull(s_skillBaseCount);
        skillBasePropertys = new StaticSkillProperty[s_skillBaseCount];
        for (int i = 0; i < s_skillBaseCount; i++)
        {
            StaticSkillProperty p = new StaticSkillProperty();
            // Each block takes exactly 23 pulls in this fixed order. If a block in the sheet is
            // short, every later block and field is misread.
            p.n_id = _data.Pull(p.n_id);
            p.n_skillType = _data.Pull(p.n_skillType);
            p.e_tigerType = (SkillTiggerType)_data.Pull(p.e_tigerType);
            p.n_targetScope = _data.Pull(p.n_targetScope);
            p.n_targetType = _data.Pull(p.n_targetType);
            p.n_targetNum = _data.Pull(p.n_targetNum);
            p.e_rangeType = (RangeType)_data.Pull(p.e_rangeType);
            p.n_rangeParameter1 = _data.Pull(p.n_rangeParameter1);
            p.n_rangeParameter2 = _data.Pull(p.n_rangeParameter2);
            p.n_rangeParameter3 = _data.Pull(p.n_rangeParameter3);
            p.n_attackEffectID1 = _data.Pull(p.n_attackEffectID1);
            p.n_attackEffectID2 = _data.Pull(p.n_attackEffectID2);
            p.n_baseHitEffectID = _data.Pull(p.n_baseHitEffectID);
            p.n_baseAudioID = _data.Pull(p.n_baseAudioID);
            p.n_baseValue = _data.Pull(p.n_baseValue);
            p.e_baseValueType = (SkillBaseValueType)_data.Pull(p.e_baseValueType);
            p.n_parentIndex = _data.Pull(p.n_parentIndex);
            p.n_parameter1 = _data.Pull(p.n_parameter1);
            p.n_parameter2 = _data.Pull(p.n_parameter2);
            p.n_parameter3 = _data.Pull(p.n_parameter3);
            p.n_parameter4 = _data.Pull(p.n_parameter4);
            p.n_parameter5 = _data.Pull(p.n_parameter5);
            p.n_parameter6 = _data.Pull(p.n_parameter6);
            // Blocks keep sheet order, so index i of skillBasePropertys holds the i-th block of
            // the row.
            skillBasePropertys[i] = p;
        }
    }
}
